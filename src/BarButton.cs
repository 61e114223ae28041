/*
 * Per-button cooldown: the timer climbs 0.2 per second, clicks reach the bar only once it passes
 * 1.0, and the black overlay slides from y 10 down to -54 as it fills.
 */
using UnityEngine;

public class BarButton : MonoBehaviour {
	
	private BarBehaviour Bar;
	private GameObject m_black;
	public int iColour;
	private float m_fTimer;

	// Use this for initialization
	void Start () {
		m_fTimer = 1.0f;
		Bar = (BarBehaviour) GameObject.Find("bar").GetComponent(typeof(BarBehaviour));
		m_black = transform.FindChild("black").gameObject;
	}

	void OnMouseDown() {
		if (m_fTimer > 1.0f) {
			Bar.Click(iColour);
		}
	}

	/// <summary>
	/// Called by the bar's Done; from 0 the button stays locked for five seconds.
	/// </summary>
	public void ResetTimer() {
		m_fTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		m_fTimer += Time.deltaTime * 0.2f;
		if (null == m_black) {
			return;
		}
		if (null == m_black.guiTexture) {
			return;
		}
		Rect r = m_black.guiTexture.pixelInset;
		r.y = 10 - (64 * m_fTimer);
		m_black.guiTexture.pixelInset = r;
	}
}
