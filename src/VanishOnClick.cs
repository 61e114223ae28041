using UnityEngine;

public class VanishOnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes whatever this is attached to on its first click.
	/// </summary>
	void OnMouseDown() {
		Destroy(gameObject);
	}
}
