/*
 * Moves the camera diagonally in the ground plane from the horizontal and vertical input axes at
 * 10 units per second, then clamps x to 30-90 and z to 50-110.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float fSpeed = Time.deltaTime * 10.0f;

		Vector3 vec = transform.position;
		vec += new Vector3(-fSpeed, 0.0f, -fSpeed) * Input.GetAxis("Horizontal");
		vec += new Vector3(fSpeed, 0.0f, -fSpeed) * Input.GetAxis("Vertical");

		if (vec.x < 30.0f) {
			vec.x = 30.0f;
		}

		if (vec.x > 90.0f) {
			vec.x = 90.0f;
		}

		if (vec.z < 50.0f) {
			vec.z = 50.0f;
		}

		if (vec.z > 110.0f) {
			vec.z = 110.0f;
		}

		transform.position = vec;
	}
}
