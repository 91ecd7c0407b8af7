/*
 * Drives the portrait level scene, with its song list, top bar and shop popups, through Play
 * commands, and checks what it shows and what it stores through DataUtil. Each CellN row is a song
 * with stars and a Play button labelled Play, a ruby or gold price, or a level lock. Play on an
 * open song opens StartPopup; on a paid one it buys the song or opens the ruby or gold shop. Other
 * tests cover the level shown from exp, the instrument and mode switches, GooglePlayGame
 * leaderboards and achievements, the three shops, a rewarded ad, an ad row placed in the list, and
 * Escape.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SongListTests
{
	/// <summary>
	/// The short wait lets the list be built before the commands run.
	/// </summary>
	static string Songs(params string[] commands) => Play.Run("LevelScenePortrait", new[] { "wait 0.1" }.Concat(commands).ToArray());

	[Fact]
	public void RowsComeFromTheGameDataWithLevelRubyAndGold()
	{
		Play.Fresh();
		// 250 exp shows LV 2 at 75 %, and LevelBar's x scale carries the same fraction, 0.75.
		DataUtil.SetExp(250);
		DataUtil.SetRuby(4);
		DataUtil.SetGold(70);
		DataUtil.SetStar(2, "twinkle");
		string shown = Songs("show");
		Assert.Contains("Cell0/Song/Title: Twinkle Twinkle Little Star", shown);
		Assert.Contains("Cell0/Song/Part: Children's Song", shown);
		Assert.Contains("Cell0/Song/Order/Number: 1", shown);
		Assert.Contains("Cell0/Song/Stars/Star1/Full: [image star]", shown);
		Assert.Contains("Cell0/Song/Stars/Star2/Empty: [image empty star]", shown);
		Assert.Contains("Cell0/Song/Play/Label: Play", shown);
		// Row 1 costs 5 rubies, row 2 costs 300 gold and row 3 needs level 5, so with 4 rubies, 70
		// gold and LV 2 none of them shows Play.
		Assert.Contains("Cell1/Song/Play/Label: 5", shown);
		Assert.Contains("Cell1/Song/Play/RubyMark: [image ruby]", shown);
		Assert.Contains("Cell2/Song/Play/Label: 300", shown);
		Assert.Contains("Cell2/Song/Play/GoldMark: [image gold]", shown);
		Assert.Contains("Cell3/Song/Play/Label: Level 5", shown);
		Assert.Contains("TopBar/Level: LV 2", shown);
		Assert.Contains("TopBar/LevelPercent: 75 %", shown);
		Assert.Equal(0.75f, Play.Find("LevelBar").transform.localScale.x, 3);
		Assert.Contains("TopBar/Ruby: 4", shown);
		Assert.Contains("TopBar/Gold: 70", shown);
	}

	/// <summary>
	/// The percent is how far the exp has got into the current level: 0 exp is LV 1 at 0 %, exactly
	/// 300 is LV 2 at 100 %, and one point more moves to LV 3 at 1 %.
	/// </summary>
	[Theory]
	[InlineData(0, "LV 1", "0 %")]
	[InlineData(300, "LV 2", "100 %")]
	[InlineData(301, "LV 3", "1 %")]
	public void TheLevelIsTheFirstWhoseExpIsNotBelowThePlayers(long exp, string level, string percent)
	{
		Play.Fresh();
		DataUtil.SetExp(exp);
		string shown = Songs("show");
		Assert.Contains("TopBar/Level: " + level, shown);
		Assert.Contains("TopBar/LevelPercent: " + percent, shown);
	}

	[Fact]
	public void PaidSongsAreBoughtWithRubiesOrGold()
	{
		Play.Fresh();
		// 6 rubies less 5 leaves 1, and 350 gold less 300 leaves 50; a purchase only turns the
		// label to Play and opens no StartPopup.
		DataUtil.SetRuby(6);
		DataUtil.SetGold(350);
		string bought = Songs("click Cell1/Play", "click Cell2/Play", "show");
		Assert.Equal(1, DataUtil.GetRuby());
		Assert.Equal(50, DataUtil.GetGold());
		Assert.True(DataUtil.GetSongPurchase("odetojoy"));
		Assert.True(DataUtil.GetSongPurchase("marylamb"));
		Assert.Contains("Cell1/Song/Play/Label: Play", bought);
		Assert.Contains("Cell2/Song/Play/Label: Play", bought);
		Assert.Contains("TopBar/Ruby: 1", bought);
		Assert.DoesNotContain("StartPopup/", bought);

		// In a new run the bought song opens StartPopup on its first click.
		Assert.Contains("StartPopup/Info/Title: Ode to Joy", Songs("click Cell1/Play", "show"));
	}

	[Fact]
	public void TooFewRubiesOrGoldOpensThatShop()
	{
		Play.Fresh();
		// 4 rubies is one short of the 5-ruby price, so the ruby shop opens and nothing is spent;
		// with no gold, the 300-gold song opens the gold shop.
		DataUtil.SetRuby(4);
		string ruby = Songs("click Cell1/Play", "show");
		Assert.Contains("RubyPopup/Close", ruby);
		Assert.Equal(4, DataUtil.GetRuby());

		string gold = Songs("click Cell2/Play", "show");
		Assert.Contains("GoldPopup/Close", gold);
		Assert.False(DataUtil.GetSongPurchase("marylamb"));
	}

	[Fact]
	public void ALevelLockedSongSaysNotEnoughLevel()
	{
		Play.Fresh();
		// A fresh install is LV 1, below the level 5 that Cell3 needs.
		string locked = Songs("click Cell3/Play", "show");
		Assert.Contains("OneButtonPopup/Message: Not enough level.", locked);
		Assert.DoesNotContain("StartPopup/", locked);

		// 1100 exp is enough for that level, so the same row now shows Play and opens StartPopup.
		DataUtil.SetExp(1100);
		string open = Songs("show", "click Cell3/Play", "show");
		Assert.Contains("Cell3/Song/Play/Label: Play", open);
		Assert.Contains("StartPopup/Info/Title: Jingle Bells", open);
	}

	[Fact]
	public void StartPopupShowsTheSongAndStartOpensTheGame()
	{
		Play.Fresh();
		DataUtil.SetTopScore(42, "furelise");
		DataUtil.SetStar(2, "furelise");
		DataUtil.SetIsAdventureMode(true);
		DataUtil.SetCurrentInstrument(0);
		string shown = Songs("click Cell4/Play", "show");
		Assert.Contains("StartPopup/Info/Title: Fur Elise", shown);
		Assert.Contains("StartPopup/Info/TopScore: 42", shown);
		Assert.Contains("StartPopup/Stars/Filled/Star1: [image star]", shown);
		Assert.DoesNotContain("StartPopup/Stars/Filled/Star2", shown);
		// The instrument icon is the sprite named by the current instrument index, adventure mode
		// shows mode2, and with no one logged in the rank line stays empty.
		Assert.Contains("StartPopup/Instrument/Icon: [image Sprites/SongScene/0]", shown);
		Assert.Contains("StartPopup/Mode/Icon: [image Sprites/SongScene/mode2]", shown);
		Assert.Contains("StartPopup/Rank: ", shown);

		// Start stores the song key and its row, 4 for Cell4, before loading the game scene.
		string started = Play.Then("click Start", "wait 0.1");
		Assert.Equal("furelise", DataUtil.GetSelectSongKey());
		Assert.Equal(4, DataUtil.GetSelectSongRow());
		Assert.Contains("[scene] GameScenePortrait", started);
	}

	[Fact]
	public void TheRankLineShowsOnceTheBoardHasAScore()
	{
		Play.Fresh();
		Songs("wait 0.1");
		// Login and ReportScore are called directly once the scene is up; with a single score of
		// 30 the rank line reads first of one, with a world top of 30.
		GooglePlayGame.Instance.Login();
		GooglePlayGame.Instance.ReportScore(30, "PLACEHOLDER_LEADERBOARD_FUR_ELISE");
		string shown = Play.Then("wait 0.1", "click Cell4/Play", "wait 0.1", "show");
		Assert.Contains("StartPopup/Rank: 1th out of 1(100%) /  / World Top 30", shown);
	}

	[Fact]
	public void InstrumentSwitchCyclesTheOwnedOnesOrOpensTheShop()
	{
		Play.Fresh();
		// Owning only the piano, index 0, the Instrument button opens the shop, where the piano
		// reads Have.
		string shop = Songs("click Cell0/Play", "click Instrument", "show");
		Assert.Contains("ShopPopup/BuyPiano/Price: Have", shop);
		Assert.Equal(0, DataUtil.GetCurrentInstrument());

		DataUtil.SetInstrument(true, 2);
		DataUtil.SetInstrument(true, 3);
		DataUtil.SetCurrentInstrument(2);
		// With 0, 2 and 3 owned and 2 current, each click moves to the next owned index and wraps
		// around: 2 to 3, then 3 back to 0.
		string next = Songs("click Cell0/Play", "click Instrument", "show");
		Assert.Equal(3, DataUtil.GetCurrentInstrument());
		Assert.Contains("StartPopup/Instrument/Icon: [image Sprites/SongScene/3]", next);
		Assert.DoesNotContain("ShopPopup/", next);
		Play.Then("click Instrument");
		Assert.Equal(0, DataUtil.GetCurrentInstrument());
	}

	[Fact]
	public void ModeSwitchesBetweenNormalAndAdventure()
	{
		Play.Fresh();
		string adventure = Songs("click Cell0/Play", "click Mode", "show");
		Assert.True(DataUtil.GetIsAdventureMode());
		Assert.Contains("StartPopup/Mode/Icon: [image Sprites/SongScene/mode2]", adventure);
		string normal = Play.Then("click Mode", "show");
		Assert.False(DataUtil.GetIsAdventureMode());
		Assert.Contains("StartPopup/Mode/Icon: [image Sprites/SongScene/mode1]", normal);
	}

	[Fact]
	public void LeaderboardAndAchievementScreensShowWhatWasReported()
	{
		Play.Fresh();
		Songs("wait 0.1");
		GooglePlayGame.Instance.Login();
		// Twinkle gets 12 and then 8, and its board shows 12, the higher score.
		GooglePlayGame.Instance.ReportScore(12, "PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR");
		GooglePlayGame.Instance.ReportScore(8, "PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR");
		GooglePlayGame.Instance.ReportScore(30, "PLACEHOLDER_LEADERBOARD_FUR_ELISE");
		GooglePlayGame.Instance.unAchievement("ACHIEVEMENT_ID_LEVEL_5");
		// Ranking in StartPopup shows only that song's board, while Leaderboards, after closing
		// it, shows every board.
		string song = Play.Then("wait 0.1", "click Achievements", "click Cell0/Play", "click Ranking");
		Assert.Contains("[leaderboard] PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR: 12", song);
		Assert.DoesNotContain("FUR_ELISE", song);
		Assert.Contains("[achievements] ACHIEVEMENT_ID_LEVEL_5", song);
		string every = Play.Then("click StartPopup/Close", "click Leaderboards");
		Assert.Contains("[leaderboard] PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR: 12", every);
		Assert.Contains("[leaderboard] PLACEHOLDER_LEADERBOARD_FUR_ELISE: 30", every);
	}

	[Fact]
	public void InstrumentShopBuysWithGoldOrRubies()
	{
		Play.Fresh();
		DataUtil.SetGold(1500);
		DataUtil.SetRuby(40);
		// The two buys take 1000 gold and 30 rubies, and the instrument bought last, index 2,
		// becomes current.
		string shop = Songs("click InstrumentShop", "click BuyPhone", "click BuyGuitar", "show");
		Assert.Equal(500, DataUtil.GetGold());
		Assert.Equal(10, DataUtil.GetRuby());
		Assert.True(DataUtil.GetInstrument(1));
		Assert.True(DataUtil.GetInstrument(2));
		Assert.Equal(2, DataUtil.GetCurrentInstrument());
		Assert.Contains("ShopPopup/BuyPhone/Price: Have", shop);
		Assert.Contains("ShopPopup/BuyGuitar/Price: Have", shop);
		// An owned instrument's button no longer takes clicks.
		Assert.Contains("nothing to click", Play.Then("click BuyPhone"));

		string owned = Songs("click InstrumentShop", "show");
		Assert.Contains("ShopPopup/BuyGuitar/Price: Have", owned);
		// Bass costs 50, more than the 10 rubies left, so its click opens the ruby shop and
		// nothing is bought.
		Assert.Contains("ShopPopup/BuyBass/Price: 50", owned);
		string tooFew = Play.Then("click BuyBass", "show");
		Assert.Contains("RubyPopup/Close", tooFew);
		Assert.False(DataUtil.GetInstrument(3));
	}

	[Fact]
	public void TooLittleGoldForAnInstrumentOpensTheGoldShop()
	{
		Play.Fresh();
		Assert.Contains("GoldPopup/Close", Songs("click InstrumentShop", "click BuyPhone", "show"));
		Assert.False(DataUtil.GetInstrument(1));
	}

	[Fact]
	public void GoldShopTradesRubiesForGold()
	{
		Play.Fresh();
		DataUtil.SetRuby(6);
		// Gold2 trades 5 rubies for 550 gold; Gold3 costs more than the 1 ruby left, so it opens
		// the ruby shop and gold stays at 550.
		string bought = Songs("click GoldShop", "click Gold2", "show");
		Assert.Equal(1, DataUtil.GetRuby());
		Assert.Equal(550, DataUtil.GetGold());
		Assert.Contains("OneButtonPopup/Message: Got  / 550 Golds.", bought);
		Assert.Contains("TopBar/Gold: 550", bought);

		string tooFew = Songs("click GoldShop", "click Gold3", "show");
		Assert.Contains("RubyPopup/Close", tooFew);
		Assert.Equal(550, DataUtil.GetGold());
	}

	[Fact]
	public void RubyShopPurchaseIsUnpaidAndPricesComeFromTheSavedList()
	{
		Play.Fresh();
		// The saved list is split on the pipe, in order, into the labels Ruby1 to Ruby5; the
		// purchase reports not paid, so it shows Fail. and adds no rubies.
		DataUtil.SetInAppPrice("$0.99|$2.99|$4.99|$9.99|$19.99");
		string shop = Songs("click RubyShop", "show");
		Assert.Contains("RubyPopup/Ruby1/Label: $0.99", shop);
		Assert.Contains("RubyPopup/Ruby5/Label: $19.99", shop);
		string bought = Play.Then("click Ruby3", "wait 0.1", "show");
		Assert.Contains("purchase ruby3: not paid", bought);
		Assert.Contains("OneButtonPopup/Message: Fail.", bought);
		Assert.Equal(0, DataUtil.GetRuby());
	}

	[Fact]
	public void ARewardedAdGivesOneRuby()
	{
		Play.Fresh();
		// After the wait the reward of one ruby is stored, announced and shown in the top bar.
		string shown = Songs("click FreeRuby", "wait 0.1", "show");
		Assert.Equal(1, DataUtil.GetRuby());
		Assert.Contains("OneButtonPopup/Message: Got a One Ruby!", shown);
		Assert.Contains("TopBar/Ruby: 1", shown);
	}

	[Fact]
	public void AnAdRowFollowsTheSelectedRowWhenAnAdArrives()
	{
		Play.Fresh();
		Environment.SetEnvironmentVariable("STANDIN_AD", "Warm Shoes$-$For cold feet$Install$-$" + Path.Combine(AppContext.BaseDirectory, "Resources/Sprites/SongScene/0.png"));
		// With row 2 selected, the ad row goes right after it as Cell3, and later songs shift down
		// one, so Jingle Bells moves from Cell3 to Cell4.
		DataUtil.SetSelectSongRow(2);
		string shown = Songs("show");
		Assert.Contains("Cell3/Ad/AdTitle: Warm Shoes", shown);
		Assert.Contains("Cell3/Ad/AdIcon: [image 0]", shown);
		Assert.Contains("Cell4/Song/Title: Jingle Bells", shown);
		Assert.Contains("list ad clicked", Play.Then("click Cell3/AdAction"));
		// As with the home ad, the first AdChoices click opens the tab and only a second one
		// reports.
		Assert.DoesNotContain("AdChoices 1", Play.Then("click Cell3/AdChoices", "wait 0.5"));
		Assert.Contains("AdChoices 1", Play.Then("click Cell3/AdChoices"));
	}

	[Fact]
	public void EscapeClosesPopupsElseGoesHome()
	{
		Play.Fresh();
		// One Escape closes both the ruby shop and the StartPopup under it; with no popup left,
		// the next Escape loads the home scene.
		string closed = Songs("click Cell0/Play", "click RubyShop", "key Escape", "show");
		Assert.DoesNotContain("StartPopup/", closed);
		Assert.DoesNotContain("RubyPopup/", closed);
		Assert.Contains("[scene] HomeScenePortrait", Play.Then("key Escape", "wait 0.1"));
	}
}
