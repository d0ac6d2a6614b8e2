/*
 * Runs the car selection screen. Only one car object is active at a time, and the next and
 * previous buttons move currentIndex through the cars array, swap which object is active, and read
 * the lock state from the PlayerPrefs key "car" plus the 1-based index. Start fills the price and
 * stat arrays for each car and loads cash and coins from PlayerPrefs. OnGUI draws the stat bars,
 * the lock, the buttons and the labels, then whichever dialog is open. Opening a dialog clears
 * enableGUI so the screen's own controls stay disabled until a dialog callback sets it back. Play
 * stores the chosen car's stats and loads gameplay, or opens the unlock dialog if the car is
 * locked; that dialog spends cash and coins.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour
{

		public GUISkin skin_button_buycash;
		public GUISkin skin_button_buycoins;
		public GUISkin skin_button_next;
		public GUISkin skin_button_prev;
		public GUISkin skin_button_back;
		public GUISkin skin_button_play;
		public GUISkin skin_tapToUnlock;

		public Texture2D box_coins;
		public Texture2D box_cash;
		public Texture2D box_specs;
		public Texture2D bar_steering;
		public Texture2D bar_engine;
		public Texture2D bar_steering_back;
		public Texture2D bar_engine_back;
		public Texture2D texture_lockedStrip;
		public Texture2D texture_lock;
		public Texture2D texture_carselect;
		public Texture2D texture_background;

		/// <summary>
		/// Index i of this array lines up with index i of every per-car array that Start fills, and
		/// Start builds those arrays with four entries.
		/// </summary>
		public GameObject[] cars;

		public int[] cashValues; //the cost of the car in cash (dollars)
		public int[] coinValues; //the cost of the car in coins
		public int[] carScoreValues; //the car scores (250, 500, 1000, 1500)
		public int[] carSteerValues; //percentage steer (10,25,75,80)
		public int[] carEngineValues; //percentage engine (10,15,60,90)

		public int[] steerValues; //steer values for the gameplay
		public int[] engineValues; //engine values for the gameplay
		/// <summary>
		/// A value of 1 marks a four-wheel-drive car; Play copies it to the "fourwheeldrive"
		/// preference.
		/// </summary>
		public int[] isFourWheelDrive;

		private int currentIndex;
		private int previousIndex;
		/// <summary>
		/// Bar widths of the car shown before the last change, used as the start of the bar
		/// animation in OnGUI; they are zero on first load, so the bars grow from empty.
		/// </summary>
		private float oldSteerValue;
		private float oldEngineValue;
		private int totalCoins;
		private int totalCash;

		private int dialogIndex = 0; //1. notenoughcash 2.notenoughcoins 3.unlockcar
		private bool isCurrentCarLocked;
		/// <summary>
		/// Assigned to GUI.enabled at the start of each OnGUI; it is false while a dialog is open.
		/// </summary>
		private bool enableGUI;

		private NoCoinsDialog noCoinsDialog;
		private NotEnoughCashDialog notEnoughCashDialog;
		private NotEnoughCoinsDialog notEnoughCoinsDialog;
		private UnlockCarDialog unlockCarDialog;

		/// <summary>
		/// Drives the stat-bar animation; it is reset on each car change.
		/// </summary>
		private Timer time;


		public GameObject texture_loading;
		public AudioClip sound_touch;

		// Use this for initialization
		void Start ()
		{
				// An unset key reads as 0, so the ad call runs unless the remove-ads preference
				// has been stored as exactly 1.
				if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) { //if no ads preference
						AdNetwork.showChartboost ();
				}

		
				sound_touch = (AudioClip)Resources.Load ("Sounds/click", typeof(AudioClip));
		
				InitializeDialogs ();
		
				Screen.orientation = ScreenOrientation.Landscape;
		
				oldSteerValue = oldEngineValue = 0;

				// The first car is always unlocked; its key is "car1" because unlock keys use the
				// 1-based index.
				PlayerPrefs.SetInt ("car1", 1);
				PlayerPrefs.Save ();


				isCurrentCarLocked = false;
				// The Timer is looked up on a scene object named "Timer", so that object and
				// component must exist in the scene.
				time = (Timer)GameObject.Find ("Timer").GetComponent ("Timer");
				time.Start ();
		
				// After this loop only cars[0] stays active, which matches currentIndex 0.
				for (int i = 0; i < cars.Length; i++) {
						cars [i].SetActive (false);
				}
		
				cars [0].SetActive (true);
		
				currentIndex = previousIndex = 0;
				int carCount = 4;
		
				// These arrays are rebuilt here, so the literals below replace any values set in
				// the inspector.
				cashValues = new int[carCount];
				coinValues = new int[carCount];
				carScoreValues = new int[carCount];
				steerValues = new int[carCount];
				engineValues = new int[carCount];
				carSteerValues = new int[carCount];
				carEngineValues = new int[carCount];
		
				totalCash = PlayerPrefs.GetInt ("cash");
				totalCoins = PlayerPrefs.GetInt ("coins");
		
		
				cashValues [0] = 0;
				cashValues [1] = 31000;
				cashValues [2] = 90000;
				cashValues [3] = 150000;
		
				coinValues [0] = 0;
				coinValues [1] = 0;
				coinValues [2] = 1200;
				coinValues [3] = 1800;
		
				// steerValues and engineValues are passed to gameplay, while carSteerValues and
				// carEngineValues only set how full the bars on this screen are.
				steerValues [0] = 20;
				steerValues [1] = 30;
				steerValues [2] = 35;
				steerValues [3] = 37;
		
				engineValues [0] = 25;
				engineValues [1] = 25;
				engineValues [2] = 25;
				engineValues [3] = 25;

				

		
				carScoreValues [0] = 250;
				carScoreValues [1] = 500;
				carScoreValues [2] = 1000;
				carScoreValues [3] = 1500;
		
				carSteerValues [0] = 10;
				carSteerValues [1] = 25;
				carSteerValues [2] = 75;
				carSteerValues [3] = 80;
		
				carEngineValues [0] = 10;
				carEngineValues [1] = 15;
				carEngineValues [2] = 60;
				carEngineValues [3] = 90;
		
				isFourWheelDrive = new int[]{0,0,0,1};

				skin_button_play.label.fontSize = (int)Utils.getY (20f);
				skin_button_play.label.fontStyle = FontStyle.Normal;
		
				enableGUI = true;
		
		}
	
		/* Initializes and subscribes to the dialog events.
		 */
		void InitializeDialogs ()
		{
				noCoinsDialog = new NoCoinsDialog ();
				noCoinsDialog.NoCoins_Button_Later_OnClick += NoCoins_Button_Later_OnClick;
				noCoinsDialog.NoCoins_Button_Morecoins_OnClick += NoCoins_Button_Morecoins_OnClick;
		
				notEnoughCashDialog = new NotEnoughCashDialog ();
				notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		
				notEnoughCoinsDialog = new NotEnoughCoinsDialog ();
		
				unlockCarDialog = new UnlockCarDialog ();
				unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
				unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
		}
	
		/* The callback function for more coins button.
		 */
		void NoCoins_Button_Morecoins_OnClick ()
		{
				// The scene is loaded by build index 3, with the loading texture shown first.
				Play_ButtonClickSound ();
				enableGUI = true;
				texture_loading.SetActive (true);
				Application.LoadLevel (3);
		}
	
		/* The callback function for later coins button.
		 */
		void NoCoins_Button_Later_OnClick ()
		{
				Play_ButtonClickSound ();
				this.noCoinsDialog.Hide ();
				enableGUI = true;
		}
	
		/*
		 * Callback for yes button of unlock dialog
		 */
		void UnlockCar_Yes_OnClick ()
		{
				Play_ButtonClickSound ();
				// Both balances must cover the price. For example, car index 1 costs 31000 cash
				// and 0 coins, so with 40000 cash the purchase leaves 9000 cash and sets "car2" to
				// 1.
				if (totalCash >= cashValues [currentIndex] && totalCoins >= coinValues [currentIndex]) {
						PlayerPrefs.SetInt ("car" + (currentIndex + 1), 1);
						isCurrentCarLocked = false;
						unlockCarDialog.Hide ();
						enableGUI = true;
			

						totalCash = totalCash - cashValues [currentIndex];
						totalCoins = totalCoins - coinValues [currentIndex];
			
						PlayerPrefs.SetInt ("cash", totalCash >= 0 ? totalCash : 0);
						PlayerPrefs.SetInt ("coins", totalCoins >= 0 ? totalCoins : 0);
						PlayerPrefs.Save ();
			
				} else {
						unlockCarDialog.Hide ();
			
						// Cash is checked first, so when both balances are short only the cash
						// dialog opens; enableGUI stays false because the next dialog takes over.
						if (totalCash < cashValues [currentIndex]) {
								notEnoughCashDialog.Show ();
				
						} else if (totalCoins < coinValues [currentIndex]) {
								noCoinsDialog.Show ();
			
						}


				}
		}
	
		/*
		 * Callback for No button of unlock dialog
		 */
		void UnlockCar_No_OnClick ()
		{
				Play_ButtonClickSound ();
				unlockCarDialog.Hide ();
				enableGUI = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The Escape key goes to the Level Selection scene, just like the back button.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						texture_loading.SetActive (true);
						Application.LoadLevel ("Level Selection");
				}
		}
	
		void OnGUI ()
		{
				// Set first so every screen control drawn below is greyed out while a dialog is
				// open.
				GUI.enabled = enableGUI;
		
				GUI.DrawTexture (new Rect (Utils.getX (23f), Utils.getY (238f), Utils.getX (bar_steering_back.width), Utils.getY (bar_steering_back.height)), bar_steering_back);
				GUI.DrawTexture (new Rect (Utils.getX (23f), Utils.getY (300f), Utils.getX (bar_engine_back.width), Utils.getY (bar_engine_back.height)), bar_engine_back);
		
		
		
				// Mathf.Lerp clamps t to 0..1, so the bar slides from the old width to the target
				// during the first second after time.reset and then holds. The target is a
				// percentage of the scaled bar width; for example, 75 for car index 2 gives three
				// quarters.
				GUI.DrawTexture (new Rect (Utils.getX (23f), Utils.getY (238f), Mathf.Lerp (oldSteerValue, carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height)), bar_steering);
				GUI.DrawTexture (new Rect (Utils.getX (23f), Utils.getY (300f), Mathf.Lerp (oldEngineValue, carEngineValues [currentIndex] * Utils.getX (bar_engine.width) / 100, time.GetElapsedSeconds ()), Utils.getY (bar_engine.height)), bar_engine);
		
		
				if (isCurrentCarLocked) {
						GUI.DrawTexture (new Rect (Utils.getX (400f), Utils.getY (250f), Utils.getX (texture_lock.width), Utils.getY (texture_lock.height)), texture_lock);
						GUI.skin = skin_tapToUnlock;
			
						// The button's size is the skin background minus 50 in each dimension,
						// before scaling.
						if (GUI.Button (new Rect (Utils.getX (320f), Screen.height - Utils.getY (260f), Utils.getX (skin_tapToUnlock.button.normal.background.width - 50), Utils.getY (skin_tapToUnlock.button.normal.background.height - 50)), string.Empty)) {
				
								Play_ButtonClickSound ();
								enableGUI = false;
								unlockCarDialog.Show ();
						}
				}
		
				// Hidden on the last car, so currentIndex never passes cars.Length - 1.
				if (currentIndex != cars.Length - 1) 
				{
						GUI.skin = skin_button_next;
						if (GUI.Button (new Rect (Utils.getX (650f), Utils.getY (250f), Utils.getX (skin_button_next.button.normal.background.width), Utils.getY (skin_button_next.button.normal.background.height)), string.Empty)) 
						{
								Play_ButtonClickSound ();
								time.reset ();
				
								// The outgoing car's bar widths are captured before the index
								// changes, so the Lerp starts from them.
								oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
								oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_engine.width) / 100;
				
								previousIndex = currentIndex;
								currentIndex++;


								// The new car is shown and the old one hidden, keeping exactly one
								// car visible.
								cars [currentIndex].SetActive (true);
								cars [previousIndex].SetActive (false);
					
								isCurrentCarLocked = false;
								// A missing key reads as 0, so any car that was never bought shows
								// as locked.
								if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
										isCurrentCarLocked = true;
								}
			
						}
				}

				// Hidden on the first car, so the index never drops below zero.
				if (currentIndex != 0) 
				{
						GUI.skin = skin_button_prev;
						if (GUI.Button (new Rect (Utils.getX (220f), Utils.getY (250f), Utils.getX (skin_button_prev.button.normal.background.width), Utils.getY (skin_button_prev.button.normal.background.height)), string.Empty)) 
						{
								Play_ButtonClickSound ();
							
								time.reset ();
				
								oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
								oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_engine.width) / 100;
				
								previousIndex = currentIndex;
								currentIndex--;
								cars [currentIndex].SetActive (true);
								cars [previousIndex].SetActive (false);
					
								isCurrentCarLocked = false;
								if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
										isCurrentCarLocked = true;
								}
			
						}
				}
		
		
				GUI.skin = skin_button_back;
				if (GUI.Button (new Rect (Utils.getX (60f), Screen.height - Utils.getY (60f), Utils.getX (skin_button_back.button.normal.background.width) / 1.3f, Utils.getY (skin_button_back.button.normal.background.height) / 1.3f), string.Empty)) 
				{
						Play_ButtonClickSound ();
						texture_loading.SetActive (true);
						Application.LoadLevel ("Level Selection");
				}
		
				GUI.skin = skin_button_play;
				if (GUI.Button (new Rect (Screen.width - Utils.getX (240f), Screen.height - Utils.getY (60f), Utils.getX (skin_button_play.button.normal.background.width) / 1.3f, Utils.getY (skin_button_play.button.normal.background.height) / 1.3f), string.Empty)) 
				{
						Play_ButtonClickSound ();

						// Pressing Play on a locked car opens the unlock dialog instead of
						// starting the game.
						if (isCurrentCarLocked) 
						{
								enableGUI = false;
								unlockCarDialog.Show ();
						} 
						else 
						{
							
								// The car is stored by its GameObject name, and its stats go under
								// these keys for the loaded scene to read.
								PlayerPrefs.SetString ("selected_car", cars [currentIndex].name);
								PlayerPrefs.SetInt ("steer", steerValues [currentIndex]);
								PlayerPrefs.SetInt ("engine", engineValues [currentIndex]);
								PlayerPrefs.SetInt ("carscore", carScoreValues [currentIndex]);
								PlayerPrefs.SetInt ("fourwheeldrive", isFourWheelDrive [currentIndex]);
								
								Debug.Log("selected_car" + PlayerPrefs.GetString("selected_car"));
								Debug.Log("steer" + PlayerPrefs.GetInt("steer"));
								Debug.Log("engine" + PlayerPrefs.GetInt("engine"));
								Debug.Log("carscore" + PlayerPrefs.GetInt("carscore"));
								Debug.Log("fourwheeldrive" + PlayerPrefs.GetInt("fourwheeldrive"));
								
								PlayerPrefs.Save ();

								texture_loading.SetActive (true);
								// For example, a stored level of 2 loads build index 5.
								int level = PlayerPrefs.GetInt ("level");
								level = level + 3; // because the no. of scenes that we want to skip is three: carselectionscene, levelselectionscene, and menuscene
								Application.LoadLevel (level);
						}
				}
		
		
				GUI.skin = skin_button_play;
				// Both labels use skin_button_play's label style, whose font size Start scaled.
				GUI.Label (new Rect (Screen.width - Utils.getX (140), Utils.getY (155f), Utils.getX (200), Utils.getY (150)), totalCash + "$");
				
				GUI.Label (new Rect (Utils.getX (80), Utils.getY (355f), Utils.getX (200), Utils.getY (150)), cashValues [currentIndex] + "$");
				
			
				
				// Only the first shown dialog in this chain is drawn each frame; the later three
				// set GUI.enabled back to true so their buttons respond while enableGUI is false.
				if (noCoinsDialog.isShown) {
						noCoinsDialog.OnGUI ();		
			
				} else if (notEnoughCashDialog.isShown) {
						GUI.enabled = true;	
						notEnoughCashDialog.OnGUI ();	
			
				} else if (notEnoughCoinsDialog.isShown) {
						GUI.enabled = true;	
						notEnoughCoinsDialog.OnGUI ();	
			
				} else if (unlockCarDialog.isShown) {
						GUI.enabled = true;
						unlockCarDialog.OnGUI ();	
				}
				
			
		}

		/// <summary>
		/// Plays the click through this object's AudioSource, which the audio property needs.
		/// </summary>
		private void Play_ButtonClickSound ()
		{
				audio.PlayOneShot (sound_touch);
		}

}
