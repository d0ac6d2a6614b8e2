using UnityEngine;

/// <summary>
/// Runs a level: the HUD and its dialogs, the level's Timer, the coins, and the end of the level.
/// SetGameOverWithCrash takes 0 for a crash, 1 for a parked car and 2 for time up.
/// </summary>
public class GamePlayScript : MonoBehaviour
{
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isCrashed;

	// The seconds that the level allows.
	public float levelTime;

	private Timer time;
	private GameGUI gameGUI;
	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationRestartDialog restartDialog;
	private ConfirmationExitDialog exitDialog;

	void Start ()
	{
		// Statics outlive a scene, so each level starts them again.
		isGameOver = isGamePaused = isCrashed = false;

		gameGUI = new GameGUI ();
		gameGUI.MainMenu_Button_Pause_OnClick += Pause_OnClick;

		pauseDialog = new GamePauseDialog ();
		pauseDialog.Button_Resume_OnClick += Resume_OnClick;
		pauseDialog.Button_Restart_OnClick += Pause_Restart_OnClick;
		pauseDialog.Button_MainMenu_OnClick += Pause_MainMenu_OnClick;

		gameOverDialog = new GameOverDialog ();
		gameOverDialog.Button_Restart_OnClick += Restart;
		gameOverDialog.Button_MainMenu_OnClick += MainMenu;
		gameOverDialog.Button_Next_OnClick += Next;
		gameOverDialog.Audio_Star += Audio_Star;

		restartDialog = new ConfirmationRestartDialog ();
		restartDialog.Restart_Button_Yes_OnClick += Restart;
		restartDialog.Restart_Button_No_OnClick += Confirmation_No_OnClick;

		exitDialog = new ConfirmationExitDialog ();
		exitDialog.Exit_Button_Yes_OnClick += MainMenu;
		exitDialog.Exit_Button_No_OnClick += Confirmation_No_OnClick;

		time = GetComponent<Timer> ();
		time.SetTimeDuration (levelTime);

		foreach (CoinScript coin in FindObjectsOfType<CoinScript> ()) {
			coin.Coin_Tick += Coin_Tick;
		}
	}

	void Update ()
	{
		// Toggle fires once levelTime has passed, paused time left out.
		if (!isGameOver && !isGamePaused && time.Toggle ()) {
			SetGameOverWithCrash (2);
		}
		gameOverDialog.Update ();
	}

	void OnGUI ()
	{
		gameGUI.OnGUI ();
		pauseDialog.OnGUI ();
		restartDialog.OnGUI ();
		exitDialog.OnGUI ();
		gameOverDialog.OnGUI ();
	}

	/// <summary>
	/// Ends the level. A parked car (1) is rated by its whole seconds: a third of levelTime or less
	/// earns 3 stars, two thirds 2, else 1; the result is saved for the level selection.
	/// </summary>
	public void SetGameOverWithCrash (int crash)
	{
		isGameOver = true;
		isCrashed = crash == 0;
		int stars = 0;
		if (crash == 1) {
			int seconds = time.GetElapsedTime ();
			stars = seconds <= levelTime / 3 ? 3 : seconds <= levelTime * 2 / 3 ? 2 : 1;
			// The same index as the level selection's stats and GameOverDialog's earnings.
			int level = Application.loadedLevel - 4;
			PlayerPrefs.SetInt ("time_level" + level, seconds);
			PlayerPrefs.SetInt ("cash_level" + level, PlayerPrefs.GetInt ("carscore"));
			PlayerPrefs.SetInt ("level_star" + level, stars);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + PlayerPrefs.GetInt ("carscore"));
			PlayerPrefs.SetString ("time", seconds + " Sec");
			PlayerPrefs.Save ();
		}
		gameOverDialog.Show (crash, stars);
	}

	void Coin_Tick (int q)
	{
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + q);
		PlayerPrefs.Save ();
	}

	void Pause_OnClick ()
	{
		isGamePaused = true;
		time.pause ();
		pauseDialog.Show ();
	}

	void Resume_OnClick ()
	{
		pauseDialog.Hide ();
		time.resume ();
		isGamePaused = false;
	}

	void Pause_Restart_OnClick ()
	{
		pauseDialog.Hide ();
		restartDialog.Show ();
	}

	void Pause_MainMenu_OnClick ()
	{
		pauseDialog.Hide ();
		exitDialog.Show ();
	}

	void Confirmation_No_OnClick ()
	{
		restartDialog.Hide ();
		exitDialog.Hide ();
		pauseDialog.Show ();
	}

	void Restart ()
	{
		Application.LoadLevel (Application.loadedLevel);
	}

	void MainMenu ()
	{
		Application.LoadLevel (0);
	}

	void Next ()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	void Audio_Star ()
	{
		audio.PlayOneShot ((AudioClip)Resources.Load ("Sounds/star", typeof(AudioClip)));
	}
}
