/*
 * Exercises level selection and car selection. The tests seed PlayerPrefs for unlocks, stats, cash
 * and coins, click, drag or press buttons, then check drawn icons and labels, saved choices and
 * the scene that loads. Scene 1 is level selection, scene 2 car selection and scene 3 the store.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest
{
	static int Locks()
	{
		return GUI.drawn.Count(d => d.name == "lock");
	}

	[Fact]
	public void LevelSelection_TapShowsStatsAndPlayOpensCarSelection()
	{
		Load(1);
		Assert.Equal(13, Locks());
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		PlayerPrefs.SetInt("time_level1", 17);
		PlayerPrefs.SetInt("cash_level1", 500);
		PlayerPrefs.SetInt("level_star1", 2);
		Load(1);
		// There are 14 levels, so UnlockedLevel 3 leaves 11 locks. The 13 locks with nothing set
		// show an unset value acting as 1.
		Assert.Equal(11, Locks());
		// This tap selects the second level, which reads the stats keys ending in 1.
		Program.Click(100, 230);
		Program.Frames(1);
		Assert.True(Shows("Levels/02"));
		Assert.True(Says("17 Sec"));
		Assert.True(Says("500"));
		Assert.Equal(2, GUI.drawn.Count(d => d.name == "Level Selection/smallstar"));
		Press("skin_button_play");
		// Play on level selection only saves the level and opens car selection; the level scene is
		// chosen from that saved value later.
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal(2, Application.loadedLevel);

		Load(1);
		Press("skin_button_back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelection_PlayOnLockedLevelShowsDialogUntilOk()
	{
		Load(1);
		Program.Click(100, 230);
		Press("skin_button_play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shows("Dialog_Level_Locked"));
		Assert.False(Button("skin_button_play").enabled);
		Press("Button_Ok");
		Assert.False(Shows("Dialog_Level_Locked"));
	}

	[Fact]
	public void LevelSelection_DragScrollsWithoutSelecting()
	{
		Load(1);
		Program.Drag(100, 400, 100, 100);
		Program.Frames(1);
		// Dragging 300 px moves the list from 140 to -160, and the tile and its number move
		// together.
		Assert.Equal(-160, Last("Levels/1").rect.y);
		Assert.Equal(-160, Last("Levels/01").rect.y);
		Program.Drag(100, 100, 100, 400);
		Program.Frames(1);
		Assert.Equal(140, Last("Levels/1").rect.y);
	}

	// The width of the steering (y 238) or engine (y 300) bar.
	static float Bar(float y)
	{
		// 270 lies between the two bar rows, so y picks the name, and the 1-pixel window picks
		// that row's latest drawing.
		return GUI.drawn.Last(d => d.name.EndsWith(y < 270 ? "bar_steering" : "bar_engine") && Mathf.Abs(d.rect.y - y) < 1).rect.width;
	}

	[Fact]
	public void CarSelection_NextPreviousAndPlay()
	{
		PlayerPrefs.SetInt("level", 1);
		PlayerPrefs.SetInt("cash", 1200);
		Load(2);
		GameObject car1 = GameObject.Find("Car1");
		Assert.Equal(new Rect(-400, -167, 800, 480), GameObject.Find("Background").guiTexture.pixelInset);
		Assert.True(Says("1200$"));
		Press("skin_button_next");
		Assert.False(car1.activeInHierarchy);
		Assert.True(GameObject.Find("Car2").activeInHierarchy);
		Assert.True(Says("31000$"));
		Assert.InRange(Bar(238), 6.4f, 7f);
		Program.Frames(40);
		// After the switch the steering bar starts short and grows to its full width over the next
		// frames.
		Assert.Equal(16f, Bar(238), 1);
		Assert.Equal(9.6f, Bar(300), 1);
		Press("skin_button_prev");
		Assert.True(car1.activeInHierarchy);
		// The car returns turned, not at identity rotation, so shown cars keep rotating.
		Assert.NotEqual(Quaternion.identity.y, car1.transform.rotation.y);

		Press("skin_button_play");
		Assert.Equal("Car1", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(20, PlayerPrefs.GetInt("steer"));
		Assert.Equal(25, PlayerPrefs.GetInt("engine"));
		Assert.Equal(250, PlayerPrefs.GetInt("carscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("fourwheeldrive"));
		// The saved level 1 leads to scene 4, its level plus 3.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void CarSelection_BackAndEscapeReturnToLevelSelection()
	{
		Load(2);
		Press("skin_button_back");
		Assert.Equal(1, Application.loadedLevel);
		Load(2);
		Program.Key(KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void UnlockCar_YesWithEnoughCashAndCoinsUnlocksAndSpends()
	{
		PlayerPrefs.SetInt("cash", 100000);
		PlayerPrefs.SetInt("coins", 1500);
		Load(2);
		Press("skin_button_next");
		Press("skin_button_next");
		Assert.True(Shows("CarSelectionSceneScript/texture_lock"));
		Press("skin_tapToUnlock");
		Assert.True(Shows("Dialogs/Dialog_Unlock"));
		Press("Button_No");
		Assert.False(Shows("Dialogs/Dialog_Unlock"));
		// Play on a locked car stays in car selection and brings the unlock dialog back, which the
		// following Yes answers.
		Press("skin_button_play");
		Assert.Equal(2, Application.loadedLevel);
		Press("Button_Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("car3"));
		// Unlocking the third car costs 90000 cash and 1200 coins: 100000 becomes 10000 and 1500
		// becomes 300.
		Assert.Equal(10000, PlayerPrefs.GetInt("cash"));
		Assert.Equal(300, PlayerPrefs.GetInt("coins"));
		Assert.False(Shows("texture_lock"));
		Assert.True(Says("10000$"));
	}

	// Cash is checked before coins: short of both shows only the not-enough-cash dialog.
	[Fact]
	public void UnlockCar_ShortOfCashOrOfCoins()
	{
		PlayerPrefs.SetInt("cash", 89999);
		Load(2);
		Press("skin_button_next");
		Press("skin_button_next");
		Press("skin_tapToUnlock");
		Press("Button_Yes");
		Assert.True(Shows("Dialog_Not_Enough_Cash"));
		Assert.False(Shows("Dialog_NoCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));
		Press("Button_Ok");
		Assert.False(Shows("Dialog_Not_Enough_Cash"));
		Assert.True(Button("skin_button_play").enabled);

		// 90000 cash is exactly enough, so with no coins only the coins dialog appears and no cash
		// is spent.
		PlayerPrefs.SetInt("cash", 90000);
		Load(2);
		Press("skin_button_next");
		Press("skin_button_next");
		Press("skin_tapToUnlock");
		Press("Button_Yes");
		Assert.True(Shows("Dialog_NoCoins"));
		Assert.Equal(90000, PlayerPrefs.GetInt("cash"));
		Press("Button_Later");
		Assert.False(Shows("Dialog_NoCoins"));
		Press("skin_tapToUnlock");
		Press("Button_Yes");
		Press("Button_GetMoreCoins");
		Assert.Equal(3, Application.loadedLevel);
	}
}
