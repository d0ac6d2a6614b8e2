using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	
	private bool isCollided = false;
	private bool isCollideEnter = false;
	private bool touchesCollider = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision) {
		for(int i=0 ; i< collision.contacts.Length ; i++)
		{
			ContactPoint contact = collision.contacts[i];
			Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name + "    " + contact.otherCollider.tag);
			if(contact.thisCollider.tag == "Collider")
			{
				isCollideEnter = true; 
				break;
			}

		}
	}
	
	void OnCollisionExit(Collision collision) {
		isCollideEnter = false; 
		Debug.Log("Exit Stay");
	}
	
	void OnCollisionStay(Collision collision) {

		// Scanning stops once the game is over. touchesCollider becomes true if any contact's own
		// collider is tagged "Collider".
		for(int i=0 ; i< collision.contacts.Length && !GamePlayScript.isGameOver; i++)
		{
			ContactPoint contact = collision.contacts[i];
			
			if(contact.otherCollider.tag == "Terrain")
			{
			}
			
			if(contact.thisCollider.tag == "Collider")
			{
				touchesCollider = true;
				break;
			}
			else
				touchesCollider = false;
			
			

		}
		
		// The first such frame sends the crash (0) to the GamePlay object. isCollided latches then
		// and clears only on a stay frame without that contact.
		if(touchesCollider && !isCollided)
		{
			GameObject GamePlay = GameObject.FindGameObjectWithTag("GamePlay");
			GamePlay.SendMessage("SetGameOverWithCrash", 0);
			isCollided = true;
		}
		else if(!touchesCollider)
			isCollided = false;
	}
}
