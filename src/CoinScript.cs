/*
 * Spins a collectible coin and handles both its pickup and its expiry. When a trigger enters, the
 * coin plays its parent's collision animation and grab sound, raises Coin_Tick with 1, and marks
 * itself collided, which raises the spin speed from 2 to 7. Update then shrinks the coin each
 * frame until its scale turns negative, and then deactivates it. Until the coin is collected,
 * Update polls the timer given through SetTimer; when Toggle returns true, it sets isDestroyMe and
 * deactivates the coin and its parent.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
		private Timer coinDestroyTimer;
		public bool isDestroyMe;
		private int coinLaneType;
		private float rotationSpeed;
		private bool collided;

		public bool IsRotate;
		
		private AudioClip sound_coinGrab;

		public delegate void OnClickEvent (int q);

		public event OnClickEvent Coin_Tick;

		// Use this for initialization
		void Start ()
		{
				isDestroyMe = false;
				rotationSpeed = 2;
				collided = false;
		
				sound_coinGrab = (AudioClip)Resources.Load ("Sounds/CoinGrab", typeof(AudioClip));
				transform.gameObject.AddComponent (typeof(AudioSource));
		
		}
	
		public void SetTimer (Timer time)
		{
				time.reset ();
				this.coinDestroyTimer = time;
		}
	
		public Timer GetTimer ()
		{
				return coinDestroyTimer;
		}
	
		public int GetLaneType ()
		{
				return coinLaneType;
		}
	
		public void SetLaneType (int t)
		{
				this.coinLaneType = t;
		}
	
		public void SetCollided (bool v)
		{
				// Only the first call has any effect; later calls are ignored whatever v is.
				if (!IsCollided ()) {
						this.collided = v;
						this.rotationSpeed = 7;
				
						if (v && PlayerPrefs.GetInt ("sound") == 1) {
								audio.Play ();
						}
				}
		}
	
		public bool IsCollided ()
		{
				return collided;
		}
	
		// Update is called once per frame
		void Update ()
		{
		
				if (IsRotate) {
						transform.Rotate (0, this.rotationSpeed, 0);
				}
		
			
				// A speed of 7 marks a collected coin. Starting from scale 1 and stepping 0.009
				// per frame, the scale goes negative after 112 frames, and the next frame
				// deactivates the coin.
				if (this.transform.localScale.x > 0 && this.rotationSpeed == 7) {
						this.transform.localScale = new Vector3 (this.transform.localScale.x - 0.009f, this.transform.localScale.y - 0.009f, this.transform.localScale.z - 0.009f);
				} else if (this.transform.localScale.x < 0) {
						this.transform.gameObject.SetActive (false);
				}
		
				if (!IsCollided () && this.coinDestroyTimer) {
						if (this.coinDestroyTimer.Toggle ()) {
								this.isDestroyMe = true;
								this.transform.gameObject.SetActive (false);
								this.transform.parent.gameObject.SetActive (false);
						}
				}
		}
	
		void ToggleDestroy (int t)
		{
				this.isDestroyMe = true;
		}
	
		void OnTriggerEnter (Collider collider)
		{
				if (!IsCollided ()) {
						this.transform.parent.animation.Play ("CoinCollisionAnimation");
						// Unset "sound" reads as on, as in the main menu.
						if (PlayerPrefs.GetInt ("sound", 1) == 1) {
								audio.PlayOneShot (sound_coinGrab);
						}
						Coin_Tick (1);
						SetCollided (true);	
				}
		
		}
}
