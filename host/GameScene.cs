/*
 * Registers the prefabs and the play scene of the rhythm game, and builds the tank demo scene.
 * RegisterGame registers factories for the game's prefabs and the GameScenePortrait builder.
 * GameScene then loads some of those prefabs by path into the pooling system, so RegisterGame has
 * to run before that scene is built. GameScene also creates the AndroidPluginManager, GameManager,
 * CharacterManger and GameUIManager, links them to one another, and lays out the lanes, the camera
 * rig, the lane buttons, the labels and the popups. RetroTank builds one tank with its weapon, its
 * forward motion, its translator and two trails, and adds a text readout that TankReadout
 * refreshes every frame.
 */
using Retro.ThirdPersonCharacter;
using Retro.UFOCharacter;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Local x of the four Lane children under Ground, from left to right. There are four entries
	/// to match the four lane buttons, which pass lanes 0 to 3 to NoteDown.
	/// </summary>
	static readonly float[] LaneX = { -1.7f, -0.6f, 0.6f, 1.7f };

	static void RegisterGame()
	{
		Engine.RegisterScene("GameScenePortrait", GameScene);
		// Registers Prefabs/Penguin1 to Prefabs/Penguin4. All four build the same object, named
		// "Penguin".
		for (int i = 1; i <= 4; i++)
			Engine.RegisterPrefab("Prefabs/Penguin" + i, () =>
			{
				var p = Go("Penguin");
				p.AddComponent<PenguinDetect>();
				p.AddComponent<Animator>();
				return p;
			});
		// A foreach variable is new on each pass in C#, so each lambda keeps its own name.
		// Prefabs/guiter, for example, builds an object named "guiter".
		foreach (var name in new[] { "piano", "phone", "guiter", "bass", "PartcleHit" })
			Engine.RegisterPrefab("Prefabs/" + name, () => Go(name));
		for (int i = 1; i <= 10; i++)
		{
			// The name is declared inside the loop body so that each factory keeps its own string.
			// A lambda that read i would see 11, the value after the loop, whenever it ran.
			string name = "Chick" + i;
			Engine.RegisterPrefab("Prefabs/" + name, () =>
			{
				var chick = Go(name);
				chick.tag = "chick";
				chick.AddComponent<ChickDetect>();
				chick.AddComponent<Animator>();
				var box = chick.AddComponent<BoxCollider>();
				// With the centre at y 0.1 and a height of 0.5, the box spans y -0.15 to 0.35
				// around the chick's origin.
				box.center = new Vector3(0, 0.1f, 0);
				box.size = new Vector3(0.25f, 0.5f, 0.25f);
				return chick;
			});
		}
		Engine.RegisterPrefab("Prefabs/designObject", () =>
		{
			var design = Go("designObject");
			design.AddComponent<GroundDetect>();
			Go("Decor", design.transform, false);
			var box = design.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// Putting the centre at half the length makes the box run from z 0 to DesingObjectZ.
			// It therefore reaches only forward of the object's origin, and 5 wide by 2 high.
			box.center = new Vector3(0, 0, Constants.DesingObjectZ / 2);
			box.size = new Vector3(5, 2, Constants.DesingObjectZ);
			return design;
		});
		Engine.RegisterPrefab("Prefabs/TankProjectile", () =>
		{
			// The projectile prefab is the TankProjectile component's object, returned after its
			// speed and lifetime are set.
			var shot = Go("Projectile").AddComponent<TankProjectile>();
			shot.Speed = 20;
			shot.Lifetime = 1.5f;
			return shot.gameObject;
		});
	}

	static void GameScene()
	{
		var apm = Activity();
		PlayGames();
		var pool = Go("PoolingSystem").AddComponent<PoolingSystem>();
		// There are eleven slots. Indices 0 to 9 hold Chick1 to Chick10 because of the i + 1, so
		// slot 3 is Chick4. Index 10 holds designObject.
		pool.prefabs = new GameObject[11];
		for (int i = 0; i < 10; i++) pool.prefabs[i] = Resources.Load<GameObject>("Prefabs/Chick" + (i + 1));
		pool.prefabs[10] = Resources.Load<GameObject>("Prefabs/designObject");

		var canvas = MakeCanvas();
		var c = canvas.transform;
		var gm = Go("GameManager").AddComponent<GameManager>();
		var cm = Go("CharacterManager").AddComponent<CharacterManger>();
		var ui = Go("GameUIManager").AddComponent<GameUIManager>();
		// The links run both ways: the managers point at GameManager, and GameManager points back
		// at each of them.
		apm.gameManager = gm;
		gm.apm = apm;
		gm.characterManager = cm;
		gm.gameUIManager = ui;
		cm.gameManager = gm;
		ui.gameManager = gm;
		ui.m_canvas = canvas;

		gm.groundAllObject = Go("Ground");
		// Each Lane child sits at a LaneX x on the Ground object, at height 0.
		foreach (var x in LaneX) Go("Lane", gm.groundAllObject.transform).transform.localPosition = new Vector3(x, 0, 0);
		gm.designObject = Go("Design");
		gm.cameraOrbit = Go("CameraOrbit");
		// Unity raises trigger events only when one of the two colliders has a Rigidbody, so the
		// orbit carries one along with its small 0.2 trigger box.
		gm.cameraOrbit.AddComponent<Rigidbody>();
		var body = gm.cameraOrbit.AddComponent<BoxCollider>();
		body.isTrigger = true;
		body.size = new Vector3(0.2f, 0.2f, 0.2f);
		gm.camera = Go("Camera", gm.cameraOrbit.transform);
		gm.camera.AddComponent<Camera>();
		cm.cameraObject = gm.cameraOrbit.transform;

		gm.controllButton = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The lane is copied into a local because the for variable i is shared across passes.
			// Capturing i directly would send 4 from every button.
			int lane = i;
			gm.controllButton[i] = Btn("Lane" + i, c, "Lane " + i, () => cm.NoteDown(lane)).gameObject;
		}
		// Ready, Start and Wave start hidden, while Score and Gold start visible at "0".
		gm.txtReady = Label("Ready", c, "Ready", false);
		gm.txtStart = Label("Start", c, "Start!", false);
		gm.txtScore = Label("Score", c, "0");
		gm.txtGold = Label("Gold", c, "0");
		gm.txtWave = Label("Wave", c, "", false);
		gm.WaveStar = Go("WaveStar", c);
		foreach (var row in new[] { "Empty", "Full" })
		{
			var r = Go(row, gm.WaveStar.transform).transform;
			// Each row gets three stars. In the Empty row the "empty star" icons are active. In
			// the Full row the "star" icons start inactive.
			for (int i = 0; i < 3; i++) Icon("Star" + i, r, row == "Empty" ? "empty star" : "star", row == "Empty");
		}

		var cont = ui.continuePopup = Popup<PlayPopup>("ContinuePopup", c);
		Label("Title", cont.transform, "Continue?");
		Label("Time", cont.transform, "5");
		var rubyRow = Go("RubyContinue", cont.transform).transform;
		Label("Message", rubyRow, "");
		Btn("RubyButton", rubyRow, "2 Rubies", ui.RubyContinue);
		Btn("FreeContinue", cont.transform, "Free continue", ui.FreeContinue);
		// The button gets two listeners: ContinueClose from Btn first, then the popup's Close2
		// added here.
		Btn("NoThanks", cont.transform, "No thanks", ui.ContinueClose).onClick.AddPersistentListener(cont.GetComponent<Popup>().Close2);

		var over = ui.gameOverPopup = Popup<PlayPopup>("GameOverPopup", c);
		Go("Bg", over.transform);
		var result = Go("Result", over.transform).transform;
		foreach (var name in new[] { "Result", "Score", "Top", "Ruby", "Gold" }) Label(name, result, "");
		var stars = Go("Stars", over.transform).transform;
		Go("Bg", stars);
		foreach (var row in new[] { "Empty", "Full" })
		{
			var r = Go(row, stars).transform;
			for (int i = 0; i < 3; i++) Icon("Star" + i, r, row == "Empty" ? "empty star" : "star", row == "Empty");
		}
		Btn("Restart", over.transform, "Restart", gm.ReStartPress);
		Btn("SongList", over.transform, "Song list", ui.GoSongListClick);
		Btn("Share", over.transform, "Share", ui.ShareClick);
		Btn("FreeRuby", over.transform, "Free ruby", ui.FreeAd);

		ui.OneButtonPopup = OneButton(c);

		// No quit action is passed, so the ad popup gets a Frame3 placeholder. FacebookFail serves
		// as its Close button.
		ui.fackBookAdPopup = AdPopup<PlayPopup>("GameAdPopup", c, null, ui.FackbookAdClick, ui.FacebookFail, ui.AdchoicesClick);
	}

	static void RetroTank()
	{
		var tank = Go("Tank");
		var nozzle = Go("Nozzle", tank.transform).transform;
		nozzle.localPosition = new Vector3(0, 0.5f, 1.5f);
		// A single clip named Fire, half a second long, for the weapon's animation.
		tank.AddComponent<Animation>().clip = new AnimationClip { name = "Fire", length = 0.5f };
		var weapon = tank.AddComponent<TankWeaponController>();
		weapon.Nozzle = nozzle;
		weapon.ProjectilePrefab = Resources.Load<GameObject>("Prefabs/TankProjectile").GetComponent<TankProjectile>();
		var forward = tank.AddComponent<TankAlwaysForward>();
		forward.TrailMaterial = new Material { name = "Trail" };
		forward.Speed = 0.1f;
		forward.TrailSpeed = 0.01f;
		var translator = tank.AddComponent<TankTranslator>();
		translator.TranslateDistance = 2;
		translator.TrailTranslationEnabled = true;
		// Side -1 gives TrailLeft at x -1 and side 1 gives TrailRight at x 1. Both sit one unit
		// behind the tank.
		foreach (var side in new[] { -1, 1 }) Go(side < 0 ? "TrailLeft" : "TrailRight", tank.transform).AddComponent<TrailRenderer_Base>().transform.localPosition = new Vector3(side, 0, -1);
		// The readout lives on a canvas of its own so that Show prints it.
		Label("Readout", MakeCanvas().transform, "").gameObject.AddComponent<TankReadout>().tank = tank;
	}
}

/// <summary>
/// The host's view of the tank demo in place of a renderer: the tank's position, its trail offset and the projectiles
/// in flight, as a text under the canvas.
/// </summary>
public class TankReadout : MonoBehaviour
{
	public GameObject tank;

	void Update()
	{
		// Looks up the trails through the TankTranslator's object and its children, which is where
		// RetroTank adds them.
		var trails = tank.GetComponent<TankTranslator>().GetComponentsInChildren<TrailRenderer_Base>();
		int shots = 0;
		// Counts the live projectiles by scanning every object the engine holds, once per frame.
		foreach (var go in Engine.Objects) if (go.GetComponent<TankProjectile>() != null) shots++;
		// The trail x reads 0 until the first trail has recorded a point.
		GetComponent<UnityEngine.UI.Text>().text = string.Format("tank {0}, trail offset {1:0.00}, trail x {2:0.00}, projectiles {3}",
			tank.transform.position, tank.GetComponent<TankAlwaysForward>().TrailMaterial.mainTextureOffset.x, trails[0].points.Count > 0 ? trails[0].points[0].x : 0, shots);
	}
}
