/*
 * Builds a random city on an m_size grid: Start drops blocks into m_citymap until enough
 * placements fail, then spawns a Tower prefab for each small block and a double-size one for each
 * large block, setting each tower's colour and alive state through TowerColour.Init.
 */
using UnityEngine;

public class WorldGen : MonoBehaviour {

	public int[,] m_citymap;
	public int m_size = 24;

	private bool DropBlock() {
		int x = Random.Range(0, m_size);
		int z = Random.Range(0, m_size);

		bool bLarge = Random.value < 0.25;

		int xmax, zmax;
		if (bLarge) {
			xmax = x+3;
			zmax = z+3;
		} else {
			xmax = x+2;
			zmax = z+2;
		}

		// Check this space is free
		for (int i=x-1; i<xmax; i++) {
			for (int j=z-1; j<zmax; j++) {
				if (0 != m_citymap[i,j]) { // Not free; make up a coordinate instead
					return false;
				}
			}
		}

		if (bLarge) {
			m_citymap[x  ,z  ] = 2;
			m_citymap[x+1,z  ] = 3;
			m_citymap[x  ,z+1] = 3;
			m_citymap[x+1,z+1] = 3;
		} else {
			m_citymap[x,z] = 1;
		}

		return true;
	}

	// Use this for initialization
	void Start () {
		m_citymap = new int[m_size, m_size];

		int iLimit = 0;
		// Only failures, returned or thrown, advance the counter, so for m_size 24 the loop ends
		// after 2400 failed drops.
		while (iLimit < m_size*100) {
			try {
				if (!DropBlock()) {
					iLimit++;
				}
			} catch {
				iLimit++;
			}
		}

		for (int i=0; i<m_citymap.GetLength(0); i++) {
			for (int j=0; j<m_citymap.GetLength(1); j++) {
				GameObject instanced;
				if (1 == m_citymap[i,j]) {
					instanced = (GameObject) Instantiate(Resources.Load("Prefabs/Tower"),
					                                     new Vector3(2*i,
					            Random.value,
					                                                 2*j),
					                                     Quaternion.identity);
				} else if (2 == m_citymap[i,j]) {
					instanced = (GameObject) Instantiate(Resources.Load("Prefabs/Tower"),
					                                     new Vector3(2*i+1, 
					            Random.value,
					                                                 2*j+1),
					                                     Quaternion.identity);
					instanced.transform.localScale *=2;
				} else {
					continue; // We don't have anything for other types just yet
				}

				int iBorder = 20;
				TowerColour tc = (TowerColour) instanced.GetComponent(typeof(TowerColour));
				tc.Init(!(
					i < iBorder ||
					j < iBorder ||
					i > m_size-iBorder ||
					j > m_size-iBorder), 
				        Random.Range(0, 5));
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
