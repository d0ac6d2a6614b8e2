using UnityEngine;

public class ColliderScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Receives collision events without acting on them.
	/// </summary>
	void OnCollisionEnter(Collision collision) {

	}
}
