/*
 * Runs the main menu scene, using PlayerPrefs as the state it shares with later launches. Start
 * adds a store component and subscribes to its purchase and restore events, loads ads unless the
 * remove-ads flag is 1, and may show a rate-us dialog. OnGUI redraws the logo and the play and
 * more-apps buttons every frame. While the dialog is shown, those buttons are disabled and the
 * dialog is drawn over them. The rate-us handlers and the store listener write their flags back to
 * PlayerPrefs, so the next Start behaves differently.
 */
using UnityEngine;

public class MainMenuSceneScript : MonoBehaviour
{
	/// <summary>
	/// Created in Start. OnGUI null-checks it before reading isShown.
	/// </summary>
	private RateUsDialog rateusDialog;

	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
	public GUISkin skin_mainmenu_removeads;

	/// <summary>
	/// Added as a component in Start, so the purchase listeners below depend on Start having run
	/// first.
	/// </summary>
	private StoreScriptremove storeScriptObject;
	private bool trig = false;
	private float time = 0.0f;

	public AudioClip sound_touch;
	public Texture2D light1;

	// Use this for initialization
	void Start ()
	{
		// Replaces any inspector-assigned clip with the one from Resources.
		sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));

		storeScriptObject = gameObject.AddComponent<StoreScriptremove> ();
		// Purchase and restore share one listener, so either success sets the remove-ads flag.
		storeScriptObject.OnSuccessfullPurchase_Event += StoreSuccessfullEventListener;
		storeScriptObject.OnSuccessfullRestore_Event += StoreSuccessfullEventListener;

		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 1) {
		}

		//If ad is not removed by user
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			AdNetwork.loadAdNetwork ();
		
			AdNetwork.showLeadBoltInterstitial ();
		}
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		rateusDialog = new RateUsDialog ();
		rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;
		rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
		// "rateus" defaults to 0, so the dialog appears on every launch until the Sure handler
		// stores -1.
		if (PlayerPrefs.GetInt ("rateus") != -1) {
			rateusDialog.Show ();
		}

		// Both the music and sound preferences default to 1 (on) when they have never been saved.
		if(PlayerPrefs.GetInt("music", 1) == 1){
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load(" MainMenu/sound1", typeof(Texture2D));
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load(" MainMenu/sound1", typeof(Texture2D));
		}
		else{
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
		}
		
		if(PlayerPrefs.GetInt("sound", 1) == 1){
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
		}
		else{
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load(" MainMenu/sound1", typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load(" MainMenu/sound1", typeof(Texture2D));
		}
	}

	void LoadAdNetworks(){
		if (Application.platform == RuntimePlatform.Android)
		{
		}
	}

	// Update is called once per frame
	void Update () {

		// On Android, Unity reports the back button as KeyCode.Escape.
		if (Input.GetKeyUp (KeyCode.Escape) == true) {
			Application.LoadLevel ("exit");
		}
	
	}

	public void removeAds_OnClickListener ()
	{
		// Buys only while the flag is exactly 0, so once it is set to 1 a purchase is never
		// started again.
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
			Debug.Log ("Remove Ads called");
			storeScriptObject.PurchaseProduct (AdNetworkID_Android.IAP_REMOVE_ADS);
		} 
	}

	public void restore_OnClickListener (GameObject sender)
	{
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
			Debug.Log ("restore called");
			storeScriptObject.PurchaseProduct (AdNetworkID_Android.IAP_REMOVE_ADS);
		}
	}

	public void StoreSuccessfullEventListener (string sku_Id)
	{
		Debug.Log ("StoreSuccessfullEventListener" + PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
		// Saving the flag makes the next Start skip loading ads.
		PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, 1);
		AdNetwork.stopAdMob ();
		PlayerPrefs.Save ();
		GUI.skin = skin_mainmenu_removeads;
		if (GUI.Button (new Rect (Utils.getX (1450), Utils.getY (4000), Utils.getX (196), Utils.getY (80)), " ")) {
		}

	}

	void OnGUI ()
	{
		// Disabling the GUI first makes the menu buttons unclickable while the dialog is open.
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = false;		
		}

		GUI.DrawTexture (new Rect (Utils.getX (280), Utils.getY (70), Utils.getX (mainMenu_logo.width), Utils.getY (mainMenu_logo.height)), mainMenu_logo);

		GUI.skin = skin_mainmenu_play;
		// GUI.Button returns true only in the frame the click is released.
		if(GUI.Button(new Rect(Utils.getX(600), Utils.getY(390), Utils.getX(196), Utils.getY(80)), string.Empty)){
			Play_ButtonClickSound();
			Application.LoadLevel("Level Selection");
		}

		GUI.skin = skin_mainmenu_more;
		if(GUI.Button(new Rect(Utils.getX(10), Utils.getY(390), Utils.getX(196), Utils.getY(80)), " ")){
			Play_ButtonClickSound();
			Application.OpenURL(AdNetwork.moreAppsLink());
		}

		if (rateusDialog != null && rateusDialog.isShown) {
			// GUI is re-enabled before drawing the dialog, so its own buttons still respond.
			GUI.enabled = true;
			rateusDialog.OnGUI();	
		}
	}

	void Play_ButtonClickSound(){
		// Uses the legacy audio property, so an AudioSource must be attached to this GameObject.
		audio.PlayOneShot (sound_touch);
	}
	
	void RateUs_Button_Sure_OnClick ()
	{
		// Storing -1 stops Start from showing the dialog at later launches.
		PlayerPrefs.SetInt("rateus", -1);
		PlayerPrefs.Save();
		rateusDialog.Hide();
		Play_ButtonClickSound();
		Application.OpenURL(AdNetwork.rateUsLink());
	}

	void RateUs_Button_Later_OnClick ()
	{
		// Leaves "rateus" unchanged, so the dialog returns on the next Start.
		rateusDialog.Hide();
		Play_ButtonClickSound();
	}
}
