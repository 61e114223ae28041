using UnityEngine;

public class CameraZoom : MonoBehaviour {

	public float m_zoom = 40.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		m_zoom -= Input.GetAxis("Mouse ScrollWheel") * 10.0f;
		// Zoom is kept in 0–70. Setting y and -z to the same value slides the camera along a fixed
		// 45° line.
		if (m_zoom < 0.0f) { 
			m_zoom = 0.0f;
		}
		if (m_zoom > 70.0f) {
			m_zoom = 70.0f;
		}

		Vector3 vec = transform.localPosition;
		vec.y = m_zoom;
		vec.z = -m_zoom;
		transform.localPosition = vec;
	}
}
