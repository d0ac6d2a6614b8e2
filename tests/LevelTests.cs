/*
 * Drives the level scenes through the GameTest helpers. Each test acts on a level by pressing
 * buttons, moving the car, setting script fields or sending messages, runs a counted number of
 * frames, then checks what was drawn, logged or stored in PlayerPrefs. Scene 4 is the first level:
 * its PlayerPrefs keys end in 0 and its label reads 1. Scene 17 reads 14 and offers no Next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Sends the game-over message straight to the GamePlay-tagged object, ending the level without
	/// driving the car; callers here pass 1.
	/// </summary>
	static void EndLevel(int crash)
	{
		GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", crash);
	}

	[Fact]
	public void Pause_ResumeRestartAndMainMenuAskFirst()
	{
		Load(4);
		Press("Button_Pause");
		Assert.True(GamePlayScript.isGamePaused);
		Assert.True(Shows("Dialog_Pause"));
		// While the pause dialog is up, the pause button itself is disabled.
		Assert.False(Button("Button_Pause").enabled);
		Press("Button_Resume");
		Assert.False(GamePlayScript.isGamePaused);
		Assert.False(Shows("Dialog_Pause"));

		Press("Button_Pause");
		Press("Button_Restart");
		Assert.True(Shows("Dialog_Restart"));
		// No on the restart prompt returns to the pause dialog, so Restart can be pressed again at
		// once.
		Press("Button_No");
		Assert.True(Shows("Dialog_Pause"));
		Press("Button_Restart");
		Press("Button_Yes");
		// Load(4) logged the first entry, so a second one proves Yes reloaded the scene; the
		// paused flag is cleared with it.
		Assert.Equal(2, Logged("scene 4 Level 1"));
		Assert.False(GamePlayScript.isGamePaused);

		Press("Button_Pause");
		Press("Button_Home");
		Assert.True(Shows("Dialog_Exit"));
		Press("Button_No");
		Press("Button_Home");
		Press("Button_Yes");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Timer_LeavesPausedTimeOut()
	{
		// Engine.Load runs no frame, so levelTime changes before the level's first update; the
		// Load helper would already run one frame with the scene's own value.
		Engine.Load(4);
		Script<GamePlayScript>().levelTime = 2;
		Program.Frames(15);
		Press("Button_Pause");
		// TimeUp shows a levelTime of 1 running out between frames 25 and 35, so a levelTime of 2
		// would be spent well before the 105 frames reached here. Not being over 20 frames after
		// resuming proves paused frames don't count.
		Program.Frames(90);
		Press("Button_Resume");
		Program.Frames(20);
		Assert.False(GamePlayScript.isGameOver);
		Program.Frames(40);
		Assert.True(Shows("timeup dialog"));
	}

	[Fact]
	public void Parking_CompletesLevelAndUnlocksNext()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 1);
		PlayerPrefs.SetInt("carscore", 250);
		Load(4);
		// The car must stay at this spot while the loading2 bar fills before the level completes.
		GameObject.Find("Car").transform.position = new Vector3(0, 1, 10);
		Program.Frames(10);
		Assert.True(Shows("GamePlay/loading2"));
		Program.Frames(140);
		Assert.True(Shows("gamecomplete dialog"));
		Assert.True(Says("1"));
		Assert.True(Says("250"));
		Assert.True(Says(PlayerPrefs.GetInt("time_level0") + " Sec"));
		Assert.NotNull(Button("Button_Home"));
		Assert.NotNull(Button("Button_Restart"));
		Program.Frames(20);
		// Stars appear one at a time: one 20 frames after the dialog, three after 40 more, each
		// with a star sound.
		Assert.Equal(1, GUI.drawn.Count(d => d.name == "Game Over/texture_star1"));
		Program.Frames(40);
		Assert.Equal(3, GUI.drawn.Count(d => d.name == "Game Over/texture_star1"));
		Assert.Equal(3, Script<GamePlayScript>().audio.played.Count(c => c.name == "Sounds/star"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_star0"));
		// cash started unset, so 250 is the carscore added to zero.
		Assert.Equal(250, PlayerPrefs.GetInt("cash"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Press("Button_Next");
		Assert.Equal(5, Application.loadedLevel);

		Load(1);
		Assert.Equal(12, GUI.drawn.Count(d => d.name == "lock"));
		Assert.True(Says(PlayerPrefs.GetInt("time_level0") + " Sec"));
		Assert.True(Says("250"));
		Assert.Equal(3, GUI.drawn.Count(d => d.name.EndsWith("smallstar")));
	}

	[Fact]
	public void Parking_BarStartsAgainWhenTheCarLeaves()
	{
		Load(4);
		Transform car = GameObject.Find("Car").transform;
		car.position = new Vector3(0, 1, 10);
		Program.Frames(100);
		car.position = new Vector3(0, 1, 0);
		Program.Frames(1);
		car.position = new Vector3(0, 1, 10);
		Program.Frames(100);
		// The car has now spent over 200 frames at the spot, yet the level only ends 50 frames
		// later. Leaving for a single frame therefore restarts the bar.
		Assert.False(GamePlayScript.isGameOver);
		Program.Frames(50);
		Assert.True(GamePlayScript.isGameOver);
	}

	// Stars by whole seconds against levelTime 6: a third is 2 s, two thirds 4 s.
	[Theory]
	[InlineData(75, 3)]
	[InlineData(135, 2)]
	[InlineData(165, 1)]
	public void Stars_FollowThirdsOfLevelTime(int frames, int stars)
	{
		Engine.Load(4);
		Script<GamePlayScript>().levelTime = 6;
		Program.Frames(frames);
		EndLevel(1);
		Assert.Equal(stars, PlayerPrefs.GetInt("level_star0"));
	}

	// Scene, unlocked count before, after: a replayed level and level 10 unlock nothing.
	[Theory]
	[InlineData(4, 3, 3)]
	[InlineData(12, 9, 10)]
	[InlineData(13, 10, 10)]
	public void GameOver_UnlocksNextOnlyFromNewestLevelBelowTen(int scene, int unlocked, int after)
	{
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		Load(scene);
		// Scene numbers are level numbers plus 3. Scene 12 is level 9, the newest when 9 are
		// unlocked. Scene 4 is level 1, a replay when 3 are unlocked.
		EndLevel(1);
		Assert.Equal(after, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void GameOver_LastLevelHasNoNext()
	{
		Load(17);
		EndLevel(1);
		Program.Frames(1);
		Assert.True(Says("14"));
		Assert.Null(Button("Button_Next"));
		Assert.NotNull(Button("Button_Restart"));
	}

	[Fact]
	public void Crash_ShowsCrashDialogOnceWithoutStarsOrNext()
	{
		Load(4);
		GameObject.Find("Car").transform.position = new Vector3(9, 1, 0);
		Program.Frames(5);
		Assert.True(GamePlayScript.isCrashed);
		Assert.True(Shows("Game Over/gameover dialog"));
		Assert.False(Shows("texture_star2"));
		Assert.Null(Button("Button_Next"));
		Assert.Equal(1, Logged("AdMob.StartAdMob"));
		Press("Button_Restart");
		Assert.Equal(2, Logged("scene 4 Level 1"));
	}

	[Fact]
	public void TimeUp_ShowsTimeUpDialog()
	{
		Engine.Load(4);
		Script<GamePlayScript>().levelTime = 1;
		Program.Frames(25);
		Assert.False(GamePlayScript.isGameOver);
		Program.Frames(10);
		Assert.True(Shows("timeup dialog"));
		Assert.False(GamePlayScript.isCrashed);
	}

	[Fact]
	public void Coin_TurnsAndIsCountedOnce()
	{
		Load(4);
		GameObject coin = GameObject.Find("CoinMesh");
		Assert.NotEqual(0f, coin.transform.rotation.y);
		Transform car = GameObject.Find("Car").transform;
		// Entering, leaving and re-entering the coin's spot still counts one coin.
		car.position = new Vector3(-6, 1, 0);
		Program.Frames(1);
		car.position = new Vector3(0, 1, 0);
		Program.Frames(1);
		car.position = new Vector3(-6, 1, 0);
		Program.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("coins"));
		Assert.Equal("CoinCollisionAnimation", GameObject.Find("Coin").animation.playing);
		Assert.Contains(coin.audio.played, c => c != null && c.name == "Sounds/CoinGrab");
		Assert.True(coin.transform.localScale.x < 1);
		Program.Frames(120);
		Assert.False(coin.activeInHierarchy);
	}

	[Fact]
	public void Coin_GivenATimerHidesItselfAndItsParent()
	{
		Load(4);
		CoinScript coin = Script<CoinScript>();
		Timer timer = new GameObject("CoinTimer").AddComponent<Timer>();
		timer.SetTimeDuration(1);
		coin.SetTimer(timer);
		Program.Frames(20);
		Assert.False(coin.isDestroyMe);
		Program.Frames(20);
		Assert.True(coin.isDestroyMe);
		Assert.Null(GameObject.Find("Coin"));
	}

	[Fact]
	public void LifeBox_AnimateBlinksForTheRounds()
	{
		Load(4);
		GameObject prefab = new GameObject("TimerPrefab");
		prefab.AddComponent<Timer>();
		Script<SpritesheetAnimation>().Animate(2, prefab);
		int blinks = 0;
		// Only frames where life box2 appears after a frame without it are counted, so each blink
		// counts once however many frames it lasts.
		for (int i = 0; i < 60; i++) {
			bool was = Shows("life box2");
			Program.Frames(1);
			if (!was && Shows("life box2"))
				blinks++;
		}
		Assert.Equal(2, blinks);
		Assert.True(Shows("GamePlay/life box"));
		Assert.Null(GameObject.Find("TimerPrefab(Clone)"));
	}

	[Fact]
	public void ImageEffects_CameraImageGoesThroughEachMaterial()
	{
		Load(4);
		Assert.Equal(new[] { "SepiaToneEffect/shader", "TwirlEffect/shader", "VortexEffect/shader" }, Engine.screen.passes.Select(m => m.shader.name));
		Material twirl = Engine.screen.passes[1];
		Assert.Equal(50, twirl.GetFloat("_Angle"));
		Assert.Equal(0.5f, twirl.GetVector("_Center").y);
		Assert.Equal(0.3f, twirl.GetVector("_Radius").x);
		Assert.Equal(0.4f, Engine.screen.passes[2].GetVector("_Radius").x);
	}

	[Fact]
	public void Wheels_TurnWithRpmAndCameraFollowsDrag()
	{
		Load(4);
		GameObject wheel = GameObject.Find("Wheel1");
		wheel.GetComponent<WheelCollider>().rpm = 225;
		Program.Frames(1);
		// 0.7071 is cos 45°, so one frame at 225 rpm tilts the wheel's up axis by 45°.
		Assert.Equal(0.7071f, wheel.transform.TransformDirection(Vector3.up).y, 3);
		Transform cam = GameObject.Find("MainCamera").transform;
		Program.Drag(400, 240, 480, 200);
		Assert.Equal(-2, cam.position.x, 3);
		Assert.Equal(9, cam.position.y, 3);
	}

	[Fact]
	public void Layout_ScalesFrom800x480()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Load(4);
		// Layout is relative to 800×480. At 1280×720 the width ratio is 1.6 and the height ratio
		// 1.5, so 1.0667 = 1.6 / 1.5 and getY(240) = 240 × 1.5 = 360.
		Assert.Equal(1.0667f, GameObject.Find("Sprite").transform.localScale.x, 3);
		GameObject wall = GameObject.Find("Wall");
		MultiresolutionObject.MultiScaleX(wall);
		Assert.Equal(10.667f, wall.transform.localPosition.x, 2);
		Assert.Equal(1136, Button("Button_Pause").rect.x, 1);
		Assert.Equal(360, Utils.getY(240), 1);
	}
}
