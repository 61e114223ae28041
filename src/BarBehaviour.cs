/*
 * Runs the colour bar: Start picks one of five colours as excluded and shows it on the spockyou
 * texture, the four child buttons get the other four colours, Click toggles a selected colour and
 * Done starts that colour's button cooldown, each redrawing through SetView.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarBehaviour : MonoBehaviour {

	private List<BarButton> m_buttons;
	/// <summary>
	/// Holds a colour index, not a button index; -1 means nothing is selected.
	/// </summary>
	public int m_iSelected = -1;
	public int m_iExcluded = -1;

	private string[] colours = { "magenta", "yellow", "cyan", "red", "orange" };

	// Use this for initialization
	void Start () {
		m_iExcluded = Random.Range(0, 5);

		GameObject spocky = GameObject.Find("spockyou");
		string spockname = "Textures/Spock/spock";
		spockname += colours[m_iExcluded];
		spocky.guiTexture.texture = (Texture) Resources.Load(spockname);
		
		m_buttons = new List<BarButton>();
		m_buttons.Add((BarButton) transform.FindChild("bar1").GetComponent(typeof(BarButton)));
		m_buttons.Add((BarButton) transform.FindChild("bar2").GetComponent(typeof(BarButton)));
		m_buttons.Add((BarButton) transform.FindChild("bar3").GetComponent(typeof(BarButton)));
		m_buttons.Add((BarButton) transform.FindChild("bar4").GetComponent(typeof(BarButton)));

		SetView();
	}
	
	private void SetView() {
		int thiscol = 0;
		// Skipping the excluded index once keeps thiscol within 0-4: with m_iExcluded 2, the
		// buttons get colours 0, 1, 3 and 4.
		for (int i = 0; i < 4; i++) {
			if (thiscol == m_iExcluded) {
				thiscol++;
			}

			string roundname = "Textures/rounds/round";
			if (thiscol == m_iSelected) {
				roundname += "1";
			}
			roundname += colours[thiscol];

			m_buttons[i].gameObject.guiTexture.texture = (Texture) Resources.Load(roundname);
			m_buttons[i].iColour = thiscol;

			thiscol++;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Click(int iClicked) {
		if (m_iSelected != iClicked) {
			m_iSelected = iClicked;
		} else {
			m_iSelected = -1;
		}	
		SetView();
	}

	public void Done() {
		foreach (BarButton b in m_buttons) {
			if (b.iColour == m_iSelected) {
				b.ResetTimer();
			}
		}
		m_iSelected = -1;
		SetView();
	}
}
