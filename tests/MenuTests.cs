/*
 * Covers the main menu, exit scene, store and ad removal. Tests press buttons or send the menu's
 * click-listener messages, then check scene changes, PlayerPrefs and the engine log of ad,
 * purchase and URL calls. GoogleIAB.testMarkPaid decides whether a later purchase succeeds. A
 * purchase made before a scene loads stands for an item already owned.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenu_PlayMoreAndBackKey()
	{
		// A rateus of -1 keeps the rate dialog away, so the menu buttons can be pressed on the
		// first frame.
		PlayerPrefs.SetInt("rateus", -1);
		Program.Frames(1);
		Assert.Equal(1, Logged("AdNetwork.loadAdNetwork"));
		Press("skin_mainmenu_more");
		Assert.Equal(1, Logged("OpenURL " + AdNetwork.moreAppsLink()));
		Press("skin_mainmenu_play");
		Assert.Equal(1, Application.loadedLevel);

		Load(0);
		Program.Key(KeyCode.Escape);
		Assert.Equal("exit", Scenes.names[Application.loadedLevel]);
	}

	[Fact]
	public void AdsAreSkippedOnceRemoved()
	{
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		// With the flag set, loading these scenes and ending a level adds no ad call of any of the
		// three kinds to the log.
		foreach (int scene in new[] { 0, 2, 18 })
			Load(scene);
		Load(4);
		GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 0);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("AdNetwork") || l.StartsWith("AdMob") || l.StartsWith("HZ"));
	}

	[Fact]
	public void RemoveAds_UnpaidChangesNothing()
	{
		Program.Frames(1);
		GameObject.Find("MainMenu").SendMessage("removeAds_OnClickListener", null);
		GameObject.Find("MainMenu").SendMessage("restore_OnClickListener", null);
		// Remove and restore both attempt the same purchase, so an unpaid product logs the failure
		// twice.
		Assert.Equal(2, Logged("GoogleIAB.purchaseProduct " + AdNetworkID_Android.IAP_REMOVE_ADS + ": not paid"));
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		Assert.Equal(0, Logged("AdNetwork.stopAdMob"));
	}

	[Fact]
	public void RemoveAds_PaidPurchaseSetsFlagAndStopsAds()
	{
		Program.Frames(1);
		GoogleIAB.testMarkPaid(AdNetworkID_Android.IAP_REMOVE_ADS);
		GameObject.Find("MainMenu").SendMessage("removeAds_OnClickListener", null);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		Assert.Equal(1, Logged("AdNetwork.stopAdMob"));
		Load(0);
		// The count stays at 1 from the first frame: once the flag is set, reloading the menu no
		// longer loads the ad network.
		Assert.Equal(1, Logged("AdNetwork.loadAdNetwork"));
	}

	[Fact]
	public void RemoveAds_OwnedPurchaseIsRestoredOnStart()
	{
		GoogleIAB.testMarkPaid(AdNetworkID_Android.IAP_REMOVE_ADS);
		// The product is owned before the menu's first frame, which finds it and sets the flag
		// without a click.
		GoogleIAB.purchaseProduct(AdNetworkID_Android.IAP_REMOVE_ADS);
		Program.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
	}

	[Fact]
	public void RateUs_ShownUntilSure()
	{
		Program.Frames(1);
		Assert.True(Shows("Dialog_Rateus"));
		Assert.False(Last("skin_mainmenu_play").enabled);
		// While the dialog is up, this click on the menu does not leave scene 0.
		Program.Click(700, 430);
		Assert.Equal(0, Application.loadedLevel);
		Press("Button_NotNow");
		Assert.False(Shows("Dialog_Rateus"));
		Assert.True(Last("skin_mainmenu_play").enabled);

		Load(0);
		Press("Button_Sure");
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.Equal(1, Logged("OpenURL " + AdNetwork.rateUsLink()));
		Load(0);
		Assert.False(Shows("Dialog_Rateus"));
	}

	[Fact]
	public void Exit_BackReturnsToMenuAndQuitQuits()
	{
		Load(18);
		Assert.Equal(2, Logged("AdNetwork.showAdMobInterstitial"));
		Program.Click(200, 240);
		Program.Frames(1);
		Assert.Equal(0, Application.loadedLevel);

		Load(18);
		Program.Click(600, 240);
		Program.Frames(1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Store_PaidPackAddsCoinsAndUnpaidChangesNothing()
	{
		PlayerPrefs.SetInt("cash", 700);
		Load(3);
		Assert.True(Says("700"));
		Press("skin_strip2");
		Assert.Equal(1, Logged(" *** purchaseFailedEvent  not paid: bps3d_purchase2"));
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));

		GoogleIAB.testMarkPaid("bps3d_purchase2");
		Press("skin_strip2");
		Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
		Assert.True(Says("1000"));
		Press("skin_button_back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Store_ConsumesAPackLeftInTheInventory()
	{
		GoogleIAB.testMarkPaid("bps3d_purchase4");
		GoogleIAB.purchaseProduct("bps3d_purchase4");
		Load(3);
		// Opening the store credits the owned pack, 3500 coins. Loading the store again adds
		// nothing, so the pack was consumed.
		Assert.Equal(3500, PlayerPrefs.GetInt("coins"));
		Load(3);
		Assert.Equal(3500, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void Store_UnlockAllUnlocksCarsAndLevelsAndRemovesAds()
	{
		Load(3);
		GoogleIAB.testMarkPaid("bps3d_unlock_all");
		Press("skin_strip6");
		for (int car = 1; car <= 4; car++)
			Assert.Equal(1, PlayerPrefs.GetInt("car" + car));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		Assert.Null(Button("skin_strip6"));
		Load(1);
		Assert.False(Shows("lock"));
	}
}
