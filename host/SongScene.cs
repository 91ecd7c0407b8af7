/*
 * Builds the song list scene around a SongList manager. SongScene links SongList and
 * AndroidPluginManager both ways and gives SongList the canvas, a scroller and an inactive
 * SongCell template. It then lays out the top bar, the shop buttons and five popups: start,
 * instrument shop, gold, ruby and the one-button message. The start popup's Start button is an
 * AnimatedButton whose only listener moves to GameScenePortrait. Each purchase button passes its
 * own index or product id through a per-pass local.
 */
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SongScene()
	{
		var apm = Activity();
		PlayGames();
		var canvas = MakeCanvas();
		var c = canvas.transform;
		var sl = Go("SongList").AddComponent<SongList>();
		apm.songList = sl;
		sl.apm = apm;
		sl.m_canvas = canvas;

		sl.scroller = Go("Scroller", c).AddComponent<EnhancedScroller>();
		// The template row that the scroller's cells are made from.
		sl.cellViewPrefab = SongCell();

		var bar = Go("TopBar", c).transform;
		sl.RubyText = Label("Ruby", bar, "0");
		sl.GoldText = Label("Gold", bar, "0");
		sl.LevelText = Label("Level", bar, "");
		sl.LevelPercentText = Label("LevelPercent", bar, "");
		sl.LevelBar = Go("LevelBar", bar).transform;
		Btn("RubyShop", bar, "+", sl.RubyPopClick);
		Btn("GoldShop", bar, "+", sl.GoldPopClick);
		Btn("InstrumentShop", c, "Instruments", sl.ShopPopClick);
		Btn("Leaderboards", c, "Leaderboards", sl.RankingMainClick);
		Btn("Achievements", c, "Achievements", sl.AchievementClick);
		Btn("FreeRuby", c, "Free ruby", sl.FreeAd);

		var start = sl.StartGamePopup = Popup<Popup>("StartPopup", c);
		var s = start.transform;
		Go("Bg", s);
		var info = Go("Info", s).transform;
		Go("TitleBg", info);
		Label("Title", info, "");
		Label("TopLabel", info, "Top");
		Label("TopScore", info, "");
		CloseButton(start);
		// The start popup's children run Bg, Info, Close and Frame3 at 0 to 3, followed by Stars,
		// Instrument, Mode, Ranking and Start at 4 to 8.
		Go("Frame3", s);
		var stars = Go("Stars", s).transform;
		// Frame0 and Frame1 put Filled at child 2 of Stars.
		Blanks(stars, 0, 2);
		var filled = Go("Filled", stars).transform;
		// The filled stars start hidden.
		for (int i = 0; i < 3; i++) Icon("Star" + i, filled, "star", false);
		sl.instrumentButton = Btn("Instrument", s, "Instrument", sl.InstrumentClick).gameObject;
		Picture("Icon", sl.instrumentButton.transform);
		sl.modeButton = Btn("Mode", s, "Mode", sl.ModeClick).gameObject;
		Picture("Icon", sl.modeButton.transform);
		Btn("Ranking", s, "Ranking", sl.RankingClick);
		var startButton = Go("Start", s).AddComponent<AnimatedButton>();
		Label("Label", startButton.transform, "Start");
		startButton.onClick.AddPersistentListener(Transition(startButton.gameObject, "GameScenePortrait").PerformTransition);
		// Frame9 to Frame11 put the Rank label at child 12 of the start popup.
		Blanks(s, 9, 12);
		Label("Rank", s, "");

		var shop = sl.ShopPopup = Popup<Popup>("ShopPopup", c);
		CloseButton(shop);
		// Piano is listed as already owned. The other prices are shown as given.
		string[] names = { "Piano", "Phone", "Guitar", "Bass" }, prices = { "Have", "1,000", "30", "50" };
		sl.ShopBuyButton = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The index is copied per pass so that each buy button sends its own 0-based index.
			int index = i;
			var b = sl.ShopBuyButton[i] = Go("Buy" + names[i], shop.transform);
			b.AddComponent<Animator>();
			b.AddComponent<AnimatedButton>().onClick.AddPersistentListener(() => sl.ShopBuyClick(index));
			Label("Name", b.transform, names[i]);
			Label("Price", b.transform, prices[i]);
			// Guitar and Bass show a ruby mark and Phone a gold one. Piano's mark, at i 0, is
			// inactive.
			Icon("Mark", b.transform, i == 1 ? "gold" : "ruby", i > 0);
		}

		var gold = sl.GoldPopup = Popup<Popup>("GoldPopup", c);
		CloseButton(gold);
		string[] goldOffers = { "100 gold for 1 ruby", "550 gold for 5 rubies", "1300 gold for 10 rubies", "7000 gold for 50 rubies", "15000 gold for 100 rubies" };
		for (int i = 1; i <= 5; i++)
		{
			// Gold buttons pass 1 to 5, not 0 to 4. goldOffers is read at i - 1, so Gold1 gets
			// offer 0.
			int index = i;
			Btn("Gold" + i, gold.transform, goldOffers[i - 1], () => sl.GoldBuyClick(index));
		}

		var ruby = sl.RubyPopup = Popup<Popup>("RubyPopup", c);
		CloseButton(ruby);
		sl.priceLabel = new Text[5];
		for (int i = 1; i <= 5; i++)
		{
			// Each button captures its own id, from "ruby1" to "ruby5".
			string id = "ruby" + i;
			// Child 0 of the button is the label that Btn adds. It starts empty and is kept in
			// priceLabel[i - 1].
			sl.priceLabel[i - 1] = Btn("Ruby" + i, ruby.transform, "", () => sl.InAppPurchaseButton(id)).transform.GetChild(0).GetComponent<Text>();
		}
		Btn("FreeRuby", ruby.transform, "Free ruby", sl.FreeAd);

		sl.OneButtonPopup = OneButton(c);
	}

	// The song row: child 0 the song, child 1 the ad, in the order that SongList reads.
	static CellView SongCell()
	{
		// The template has no parent and starts inactive, so Show never lists it.
		var cell = Go("SongCell", null, false).AddComponent<CellView>();
		var song = Go("Song", cell.transform).transform;
		Go("Bg", song);
		Label("Title", song, "");
		Label("Part", song, "");
		var stars = Go("Stars", song).transform;
		for (int i = 0; i < 3; i++)
		{
			var star = Go("Star" + i, stars).transform;
			Icon("Full", star, "star", false);
			// In each star slot, Full starts hidden and Empty starts shown.
			Icon("Empty", star, "empty star");
		}
		var order = Go("Order", song).transform;
		Go("Bg", order);
		Label("Number", order, "");
		var play = Go("Play", song).AddComponent<Button>().transform;
		Go("Bg", play);
		Go("Icon", play);
		Label("Label", play, "Play");
		Icon("Lock", play, "lock", false);
		Icon("RubyMark", play, "ruby", false);
		Icon("GoldMark", play, "gold", false);

		// The ad part of the row starts inactive. Its children run Bg, AdTitle, AdBody, AdIcon and
		// Frame4 at 0 to 4, then AdAction, AdChoices, AdChoicesTab and AdChoicesText at 5 to 8.
		var ad = Go("Ad", cell.transform, false).transform;
		Go("Bg", ad);
		Label("AdTitle", ad, "");
		Label("AdBody", ad, "");
		Picture("AdIcon", ad, false);
		Go("Frame4", ad);
		// The ad's call to action gets no listener here. Its text stands at child 2.
		AdAction(ad, null, 2);
		Go("AdChoices", ad).AddComponent<Button>();
		Go("AdChoicesTab", ad).transform.localPosition = new Vector3(328, 0, 0);
		Label("AdChoicesText", ad, "AdChoices").transform.localScale = new Vector3(0, 1, 1);
		return cell;
	}
}
