/*
 * Drives the portrait home scene through Play with scripted commands (clicks, key presses, waits
 * and "show" dumps of the visible UI), then checks both the printed output and the values DataUtil
 * keeps. Each test starts from Play.Fresh, so no save file or ad text carries over. Home starts a
 * new run, while Play.Then continues the run already going, so later steps see the same popups and
 * objects. Cloud save and load run through the PlayGamesPlatform saved-game API, and their failure
 * paths are reached by calling the GooglePlayGame callbacks directly.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Gives the scene three seconds before the given commands; a call with no commands, as in the
	/// home-ad test, is only that wait.
	/// </summary>
	static string Home(params string[] commands) => Play.Run("CIScenePortrait", new[] { "wait 3" }.Concat(commands).ToArray());

	/// <summary>
	/// Builds the dollar-separated ad text with the same icon path twice; the home-ad test reads it
	/// back as both the cover and the icon, each shown as image 0 from the file name.
	/// </summary>
	static string Ad(string dir)
	{
		string icon = Path.Combine(dir, "Resources/Sprites/SongScene/0.png");
		return "Warm Shoes$-$For cold feet$Install$" + icon + "$" + icon;
	}

	[Fact]
	public void SettingsTogglesShowAndFlipTheStoredFlags()
	{
		Play.Fresh();
		// Low quality is stored as on before the scene starts, yet the popup shows Quality off, so
		// the toggle shows the opposite of the stored flag; Vibration likewise shows on while
		// NoVibration is false.
		DataUtil.SetLowQuality(true);
		string shown = Home("click Settings", "show");
		Assert.Contains("SettingPopup/Quality: [off]", shown);
		Assert.Contains("SettingPopup/Vibration: [on]", shown);

		// Each click flips its stored flag at once without closing the popup: LowQuality goes from
		// true to false and NoVibration from false to true.
		Play.Then("click Quality", "click Vibration");
		Assert.False(DataUtil.GetLowQuality());
		Assert.True(DataUtil.GetNoVibration());

		// A new run reads the flags back from storage, so the popup now shows Quality on and
		// Vibration off.
		string again = Home("click Settings", "show");
		Assert.Contains("SettingPopup/Quality: [on]", again);
		Assert.Contains("SettingPopup/Vibration: [off]", again);
	}

	[Fact]
	public void EscapeWithNoEndAdOpensTheEndPopupAndQuitStoresTheTime()
	{
		Play.Fresh();
		// With no ad text set, the end ad reports no ad and the plain quit popup opens in its
		// place.
		string end = Home("key Escape", "wait 0.1", "show");
		Assert.Contains("end ad: no ad", end);
		Assert.Contains("EndPopup/Message: Do you want to quit?", end);

		// The lower bound is one second back because GetTime keeps whole seconds, so the stored
		// time can read up to a second before now.
		var before = DateTime.Now.AddSeconds(-1);
		string quit = Play.Then("click NoAdToggle", "click Quit");
		Assert.Contains("[application] quit", quit);
		Assert.True(Engine.QuitRequested);
		Assert.InRange(DataUtil.GetTime(), before, DateTime.Now);
	}

	[Fact]
	public void QuitWithTheAdToggleOffStoresNoTime()
	{
		Play.Fresh();
		// Quit without NoAdToggle leaves the time at its fresh-install value, DateTime.MinValue,
		// so the toggle starts off.
		Home("key Escape", "wait 0.1", "click Quit");
		Assert.Equal(DateTime.MinValue, DataUtil.GetTime());
	}

	[Fact]
	public void EndAdShownInsteadOfTheEndPopupWhenOneFills()
	{
		Play.Fresh();
		// The ad text must be set before Home starts the run; Close first shuts the home ad that
		// the same text fills on a fresh install, so that Escape reaches the end ad.
		Environment.SetEnvironmentVariable("STANDIN_AD", Ad(AppContext.BaseDirectory));
		string shown = Home("click Close", "key Escape", "wait 0.1", "show");
		Assert.Contains("EndAdPopup/AdTitle: Warm Shoes", shown);
		Assert.DoesNotContain("EndPopup/", shown);
	}

	[Fact]
	public void WhaffAsksForTheHomeAdOnlyAfterAFullDay()
	{
		Play.Fresh();
		// 23 hours is under a full day, so no home-ad line is printed at all; 25 hours is over it,
		// and the request runs and finds no ad since none was set.
		DataUtil.SetTime(DateTime.Now.AddHours(-23));
		Assert.DoesNotContain("home ad", Home());

		DataUtil.SetTime(DateTime.Now.AddHours(-25));
		Assert.Contains("home ad: no ad", Home());
	}

	[Fact]
	public void CloudSaveKeepsTheSaveFileInTheSnapshot()
	{
		Play.Fresh();
		DataUtil.SetGold(120);
		string saved = Home("click Settings", "click CloudSave", "wait 0.2", "show");
		Assert.Contains("OneButtonPopup/Message: Saved to the cloud server.", saved);

		byte[] snapshot = null;
		// Opens the "save" snapshot the game wrote and reads its bytes; the callbacks only store
		// them, and the wait that follows gives them time to run before the check.
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("save", default, default, (s, meta) =>
			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(meta, (status, data) => snapshot = data));
		Play.Then("wait 0.1");
		Assert.Equal(DataUtil.LoadAllData(), GameData.FromBytes(snapshot).Data);

		// A save that can't be opened, as with no network, still ends the loading and says so.
		var loading = Play.Find<MainManager>().Loading;
		// OK closes the success popup before the failure path is driven.
		Play.Then("click OK");
		loading.SetActive(true);
		GooglePlayGame.Instance.SavedGameOpened(SavedGameRequestStatus.InternalError, null);
		Assert.False(loading.activeSelf);
		Assert.Contains("OneButtonPopup/Message: Failed to save to the cloud server.", Play.Then("show"));
	}

	[Fact]
	public void CloudLoadBringsBackTheSavedValuesAndRestartsHome()
	{
		Play.Fresh();
		DataUtil.SetRuby(7);
		// 7 rubies go to the cloud and the local value is then set to 1, so reading 7 after the
		// load can only come from the snapshot.
		Home("click Settings", "click CloudSave", "wait 0.2", "click OK");
		DataUtil.SetRuby(1);

		// Confirm is needed before the load starts, and the wait lets it finish.
		string loaded = Play.Then("click CloudLoad", "click Confirm", "wait 0.2", "show");
		Assert.Contains("Data download from the cloud server successful.", loaded);
		Assert.Equal(7, DataUtil.GetRuby());

		// Closing the success popup loads the home scene again.
		string restarted = Play.Then("click OK", "wait 0.1");
		Assert.Contains("[scene] HomeScenePortrait", restarted);

		// A load that can't be opened still ends the loading and says so.
		var loading = Play.Find<MainManager>().Loading;
		loading.SetActive(true);
		GooglePlayGame.Instance.LoadGameOpened(SavedGameRequestStatus.InternalError, null);
		Assert.False(loading.activeSelf);
		Assert.Contains("OneButtonPopup/Message: Data download from the cloud server failed.", Play.Then("show"));
	}

	[Fact]
	public void HomeAdShowsItsFieldsAndItsTabsWork()
	{
		Play.Fresh();
		Environment.SetEnvironmentVariable("STANDIN_AD", Ad(AppContext.BaseDirectory));
		// On a fresh install the stored time is DateTime.MinValue, over a day ago, so the home ad
		// opens at start with no click.
		string shown = Home("show");
		Assert.Contains("HomeAdPopup/AdTitle: Warm Shoes", shown);
		Assert.Contains("HomeAdPopup/AdAction/AdActionText: Install", shown);
		Assert.Contains("HomeAdPopup/Media/Cover: [image 0]", shown);
		Assert.Contains("HomeAdPopup/Media/Icon: [image 0]", shown);

		Assert.Contains("home ad clicked", Play.Then("click AdAction"));
		// The first AdChoices click only opens the tab; a second click prints the report, and
		// three and a half seconds later the tab has folded to zero width.
		Assert.DoesNotContain("AdChoices 4", Play.Then("click AdChoices", "wait 0.5"));
		Assert.Contains("AdChoices 4", Play.Then("click AdChoices"));
		Play.Then("wait 3.5");
		Assert.Equal(0, Play.Find("AdChoicesText").transform.localScale.x);
	}

	[Fact]
	public void EndAdChoicesTabOpensThenReportsThenFolds()
	{
		Play.Fresh();
		Environment.SetEnvironmentVariable("STANDIN_AD", Ad(AppContext.BaseDirectory));
		Home("click Close", "key Escape", "wait 0.1");
		// The end ad has its own AdChoices object, so it is picked by its EndAdPopup parent, since
		// Play.Find would take the first object of that name.
		var tab = Engine.Objects.First(g => g.name == "AdChoices" && g.transform.parent.name == "EndAdPopup").transform;
		Assert.DoesNotContain("AdChoices 3", Play.Then("click EndAdPopup/AdChoices", "wait 0.5"));
		// Opened, the tab sits at x 250; after the reporting click and 3.5 seconds it is back at
		// 360.
		Assert.Equal(250, tab.localPosition.x, 3);
		Assert.Contains("AdChoices 3", Play.Then("click EndAdPopup/AdChoices"));
		Play.Then("wait 3.5");
		Assert.Equal(360, tab.localPosition.x, 3);
		Assert.Contains("end ad clicked", Play.Then("click EndAdPopup/AdAction"));
	}

	[Fact]
	public void MoviePlays()
	{
		Play.Fresh();
		Assert.Contains("[movie] playing", Home("click Movie"));
	}
}
