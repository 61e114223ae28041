using UnityEngine;

public class WinChecker : MonoBehaviour {

	private bool m_bGameOver;

	// Use this for initialization
	void Start () {
		m_bGameOver = false;
		InvokeRepeating("Step", 1.0f, 0.1f);
	}

	// Update is called once per frame
	void Update () {

	}

	void Step() {
		if (m_bGameOver) { // Game over; its banner is up
			return;
		}
		BarBehaviour b = (BarBehaviour) FindObjectOfType(typeof(BarBehaviour));
		TowerColour[] cols = (TowerColour[]) FindObjectsOfType(typeof(TowerColour));
		int mine = 0;
		int others = 0;

		foreach (TowerColour t in cols) {
			if (!t.m_bAlive) {
				continue;
			}

			// Only live towers count. Live towers of the player's colour count toward mine, all
			// other live colours toward others.
			if (t.m_iColour == b.m_iExcluded) {
				mine++;
			} else {
				others++;
			}
		}

		// Loss is checked first, so an empty board counts as lost. m_bGameOver is set for both
		// outcomes, so either one allows a restart by click.
		if (0 == mine) {
			// You lost!
			Instantiate(Resources.Load("Prefabs/lose"), new Vector3(0.5f, 0.5f, 5.0f), Quaternion.identity);
			m_bGameOver = true;
		} else if (0 == others) {
			// You won!
			Instantiate(Resources.Load("Prefabs/win"), new Vector3(0.5f, 0.5f, 5.0f), Quaternion.identity);
			m_bGameOver = true;
		}
	}

	void OnMouseDown() {
		if (m_bGameOver) { // Restart
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
