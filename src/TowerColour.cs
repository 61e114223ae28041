/*
 * Colours a tower and lets live towers spread their colour: Init sets colour and alive state from
 * WorldGen, Step now and then recolours nearby live towers through Invade, and a click applies the
 * bar's selected colour and then calls the bar's Done.
 */
using UnityEngine;

public class TowerColour : MonoBehaviour {

	private BarBehaviour Bar;

	public bool m_bAlive;
	public int m_iColour;

	private string[] colours = { "magenta", "yellow", "cyan", "red", "orange", "gray" };

	// Use this for initialization
	void Start () {
		InvokeRepeating("Step", 1.0f, 0.1f);
	}

	public void Init(bool bAlive, int iColour) {
		m_bAlive = bAlive;
		m_iColour = iColour;

		string main, col;

		if (m_bAlive) {
			main = "Materials/" + colours[m_iColour] + "1";
			col = "Materials/" + colours[m_iColour] + "colour";
		} else {
			main = "Materials/bg";
			col = "Materials/graycolour";
		}

		renderer.material = (Material) Resources.Load(main);
		transform.GetChild(0).renderer.material = (Material) Resources.Load(col);
	}

	private void Step() {
		// Step runs every 0.1 seconds after a one-second delay, so with this 2% gate a tower acts
		// about once every five seconds.
		if (Random.value >= 0.02) {
			return;
		}
		if (!m_bAlive) { // Dead; cant invade
			return;
		}

		Collider[] colliders = Physics.OverlapSphere(transform.position, 7.5f);

		foreach (Collider c in colliders) {
			if (c.gameObject == gameObject) {
				continue;
			}

			TowerColour tc = (TowerColour) c.gameObject.GetComponent(typeof(TowerColour));
			if (null == tc) {
				continue;
			}
			if (!tc.m_bAlive) {
				continue;
			}

			// C# % keeps the sign, hence adding 5: own 0 against 1 gives -1, then 4, and against 2
			// gives 3, so a colour can take only the next two indices.
			int iDiff = (m_iColour - tc.m_iColour) % 5;
			if (iDiff < 0) {
				iDiff += 5;
			}

			if (iDiff == 3 || iDiff == 4) { // Next two colours
				if (Random.value < 0.1f) {
					tc.Invade(m_iColour);
				}
			}
		}
	}

	public void Invade(int colour) {
		m_iColour = colour;

		string main = "Materials/" + colours[colour] + "1";
		string col = "Materials/" + colours[colour] + "colour";

		renderer.material = (Material) Resources.Load(main);
		transform.GetChild(0).renderer.material = (Material) Resources.Load(col);
	}

	// Update is called once per frame
	void Update () {
	}

	private void OnMouseDown() {
		if (!m_bAlive) {
			return;
		}

		// Clicks in the screen corner below x 300 and y 91 are ignored.
		if (Input.mousePosition.x < 300) {
			if (Input.mousePosition.y < 91) {
				return;
			}
		}

		// Click!
		BarBehaviour bb = (BarBehaviour) GameObject.Find("bar").GetComponent(typeof(BarBehaviour));
		if (-1 == bb.m_iSelected) {
			return;
		}
		Init(true, bb.m_iSelected);
		bb.Done();
	}
}
