using UnityEngine;

public class WheelsRpm : MonoBehaviour {
		 
		 WheelCollider wc;
		
		// Use this for initialization
		void Start () {
			// Needs a WheelCollider on the same object, or Update throws on null.
			wc = gameObject.GetComponent<WheelCollider>();
			}
		
		// Update is called once per frame
		void Update () {
			float angle = wc.rpm * 6 * Time.deltaTime; // degrees this frame: rpm / 60 * 360 per second
			transform.Rotate(-angle, 0, 0);
			}
	

}
