using UnityEngine;

public class CarRotationScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns one degree per frame, so speed depends on frame rate. At 60 fps a full turn takes
		// six seconds.
		transform.Rotate(0f, 1f, 0f);
	}
}
