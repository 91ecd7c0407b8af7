/*
 * Maps each scene name to a builder method and provides the helpers that every builder uses. Each
 * builder creates an AndroidPluginManager, makes sure a GooglePlayGame exists and usually makes a
 * canvas. It then adds the scene's manager, sets its fields to the objects it makes, and wires
 * buttons and toggles to that manager's handlers. Popups are made inactive. AdPopup, AdAction and
 * Blanks insert named placeholder children so that later children land at set indices. The
 * placeholders are named after the index they take, so Frame3 is child 3.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs, built as the scene files would hold them: the objects that the scripts reach, in the
/// child order that the code reads, and the buttons wired to the scripts' handlers.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Main calls this before Engine.Start, so every name a scene transition asks for has to be a
	/// key here. Intro's transition, for example, names "HomeScenePortrait".
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("CIScenePortrait", Intro);
		Engine.RegisterScene("HomeScenePortrait", Home);
		Engine.RegisterScene("LevelScenePortrait", SongScene);
		// Adds GameScenePortrait and the prefabs that both it and RetroTank load by path.
		RegisterGame();
		Engine.RegisterScene("RetroTank", RetroTank);
	}

	// Building blocks.
	static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// Parenting with worldPositionStays false keeps the new object's local transform as it was
		// made.
		if (parent != null) go.transform.SetParent(parent, false);
		// The active flag is set after parenting, so an object made inactive under an active
		// parent stays hidden.
		go.SetActive(active);
		return go;
	}

	static void Blanks(Transform parent, int from, int to)
	{
		// Adds to - from empty children named after the indices they should take. Blanks(x, 5, 7),
		// for example, adds Frame5 and Frame6. When from is at or above to, nothing is added.
		for (int i = from; i < to; i++) Go("Frame" + i, parent);
	}

	static Text Label(string name, Transform parent, string text, bool active = true)
	{
		var t = Go(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, Transform parent, bool active = true) => Go(name, parent, active).AddComponent<Image>();

	// An icon that the player sees while it is active: a blank placeholder sprite with a name.
	static Image Icon(string name, Transform parent, string sprite, bool active = true)
	{
		var image = Picture(name, parent, active);
		// The sprite carries only a name, which Show prints as "[image name]".
		image.sprite = new Sprite { name = sprite };
		return image;
	}

	static Button Btn(string name, Transform parent, string label, UnityAction click = null)
	{
		var b = Go(name, parent).AddComponent<Button>();
		Label("Label", b.transform, label);
		// A null click leaves the button with no listener.
		if (click != null) b.onClick.AddPersistentListener(click);
		return b;
	}

	static Toggle Switch(string name, Transform parent, bool isOn, UnityAction click)
	{
		var t = Go(name, parent).AddComponent<Toggle>();
		t.isOn = isOn;
		// The toggle is recorded in Host.ToggleClicks so that a host click flips isOn and then
		// runs this action. Setting isOn just above runs none of it.
		Host.ToggleClicks[t] = click;
		return t;
	}

	static Canvas MakeCanvas() => Go("Canvas").AddComponent<Canvas>();

	static GameObject Popup<T>(string name, Transform canvas) where T : Popup
	{
		// Popups start inactive, so Show skips them until the scene opens them.
		var p = Go(name, canvas, false);
		p.AddComponent<T>();
		return p;
	}

	/// <summary>
	/// The Popup component is looked up at click time rather than when the button is built.
	/// </summary>
	static Button CloseButton(GameObject popup) => Btn("Close", popup.transform, "Close", () => popup.GetComponent<Popup>().Close2());

	static AndroidPluginManager Activity() => Go("AndroidPluginManager").AddComponent<AndroidPluginManager>();

	// GooglePlayGame lives on from the intro; a run that starts in a later scene makes it there.
	static void PlayGames()
	{
		// Keeps one GooglePlayGame in play: one surviving from the intro is reused, and one is
		// made only when none is found.
		if (GameObject.Find("GooglePlayGame") == null) Go("GooglePlayGame").AddComponent<GooglePlayGame>();
	}

	static SceneTransition Transition(GameObject on, string scene)
	{
		var t = on.AddComponent<SceneTransition>();
		t.scene = scene;
		return t;
	}

	static void Intro()
	{
		var apm = Activity();
		PlayGames();
		Label("Intro", MakeCanvas().transform, "Loading...");
		var ci = Go("CIManager").AddComponent<CIManager>();
		ci.apm = apm;
		// The CIManager's transition leads to the home scene.
		ci.transition = Transition(ci.gameObject, "HomeScenePortrait");
	}

	static void Home()
	{
		var apm = Activity();
		PlayGames();
		var canvas = MakeCanvas();
		var c = canvas.transform;
		var mm = Go("MainManager").AddComponent<MainManager>();
		apm.mainManager = mm;
		mm.apm = apm;
		mm.m_canvas = canvas;
		mm.player = Go("MoviePlayer").AddComponent<MobileMoviePlayer>();
		mm.player.path = "intro.mp4";

		var play = Btn("Play", c, "Play");
		// Play has no handler on MainManager. Its only listener is the transition's
		// PerformTransition to the song list.
		play.onClick.AddPersistentListener(Transition(play.gameObject, "LevelScenePortrait").PerformTransition);
		Btn("Settings", c, "Settings", mm.SettingPopClick);
		Btn("Movie", c, "Movie", mm.MoviePlay);

		var setting = mm.SettingPopup = Popup<Popup>("SettingPopup", c);
		Label("Title", setting.transform, "Settings");
		mm.qualityToggle = Switch("Quality", setting.transform, true, mm.QualityChanged);
		mm.qualityText = Label("QualityText", mm.qualityToggle.transform, "High quality");
		mm.vibrationToggle = Switch("Vibration", setting.transform, true, mm.VibrationChanged);
		mm.vibrationText = Label("VibrationText", mm.vibrationToggle.transform, "Vibration");
		Btn("CloudSave", setting.transform, "Save to cloud", () => GooglePlayGame.Instance.SaveButton());
		Btn("CloudLoad", setting.transform, "Load from cloud", mm.TwoButtonClick);
		CloseButton(setting);

		var end = mm.EndPopup = Popup<Popup>("EndPopup", c);
		Label("Message", end.transform, "Do you want to quit?");
		// The no-ads toggle gets an empty action, so clicking it only flips isOn.
		mm.adToggle = Switch("NoAdToggle", end.transform, false, () => { });
		Label("NoAdText", mm.adToggle.transform, "No ads for a day");
		Btn("Quit", end.transform, "Quit", () => { mm.CheckClosed(); mm.QuitGame(); });
		CloseButton(end);

		// The end ad's quit action matches the Quit button. With no close action given, AdPopup
		// falls back to a plain CloseButton.
		var ad = mm.fackBookAdPopup = AdPopup<Popup>("EndAdPopup", c, () => { mm.CheckClosed(); mm.QuitGame(); }, mm.FackbookAdClick, null, mm.AdchoicesClick);

		var homeAd = mm.fackBookAdPopup2 = Popup<Popup>("HomeAdPopup", c);
		var cover = Go("Media", homeAd.transform).transform;
		Picture("Cover", cover, false);
		Picture("Icon", cover, false);
		Label("AdTitle", homeAd.transform, "");
		CloseButton(homeAd);
		// textIndex 1 puts one Frame0 ahead of AdActionText.
		AdAction(homeAd.transform, mm.FackbookAdClick2, 1);
		Btn("AdChoices", homeAd.transform, "i", mm.AdchoicesClick2);
		// The home ad's children run Media, AdTitle, Close, AdAction and AdChoices at 0 to 4.
		// Frame5 and Frame6 fill indices 5 and 6, which puts AdChoicesText at child 7.
		Blanks(homeAd.transform, 5, 7);
		Label("AdChoicesText", homeAd.transform, "AdChoices").transform.localScale = new Vector3(0, 1, 1);

		var two = mm.TwoButtonPopup = Popup<Popup>("TwoButtonPopup", c);
		Label("Message", two.transform, "Load the saved data from the cloud server?");
		Btn("Confirm", two.transform, "OK", () => GooglePlayGame.Instance.LoadButton());
		CloseButton(two);

		mm.OneButtonPopup = OneButton(c);
		mm.Loading = Label("Loading", c, "Loading...", false).gameObject;
	}

	// A native ad popup in the order that the code reads: the image at Media/9, title, body, a quit button where
	// there is one, the call to action, close, the AdChoices tab (folded at x 360) and its text (folded at scale 0).
	static GameObject AdPopup<T>(string name, Transform canvas, UnityAction quit, UnityAction click, UnityAction close, UnityAction choices) where T : Popup
	{
		var ad = Popup<T>(name, canvas);
		var media = Go("Media", ad.transform).transform;
		// Frame0 to Frame8 fill the first nine slots of Media, so AdImage becomes child 9.
		Blanks(media, 0, 9);
		Picture("AdImage", media, false);
		Label("AdTitle", ad.transform, "");
		Label("AdBody", ad.transform, "");
		if (quit != null) Btn("Quit", ad.transform, "Quit", quit);
		else Go("Frame3", ad.transform);
		AdAction(ad.transform, click, 1);
		if (close != null) Btn("Close", ad.transform, "Close", close);
		else CloseButton(ad);
		Btn("AdChoices", ad.transform, "i", choices).transform.localPosition = new Vector3(360, 0, 0);
		Label("AdChoicesText", ad.transform, "AdChoices").transform.localScale = new Vector3(0, 1, 1);
		return ad;
	}

	// An ad's call-to-action button: its text stands at child textIndex.
	static Button AdAction(Transform parent, UnityAction click, int textIndex)
	{
		var b = Go("AdAction", parent).AddComponent<Button>();
		// Inserts textIndex blank children ahead of the text. With 2, for example, Frame0 and
		// Frame1 come first and AdActionText is child 2.
		Blanks(b.transform, 0, textIndex);
		Label("AdActionText", b.transform, "");
		if (click != null) b.onClick.AddPersistentListener(click);
		return b;
	}

	static GameObject OneButton(Transform canvas)
	{
		// Bg, Message and OK end up at children 0, 1 and 2. Message starts empty.
		var one = Popup<Popup>("OneButtonPopup", canvas);
		Go("Bg", one.transform);
		Label("Message", one.transform, "");
		Btn("OK", one.transform, "OK", () => one.GetComponent<Popup>().Close2());
		return one;
	}
}
