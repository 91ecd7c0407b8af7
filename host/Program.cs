using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads the first one and runs frames, reading one command a line:
/// wait S, click NAME, key NAME, show, quit.
/// </summary>
public static class Host
{
	// The pointer-click triggers that a scene sets on its toggles; setting isOn from code calls none of them.
	public static readonly Dictionary<Toggle, UnityAction> ToggleClicks = new Dictionary<Toggle, UnityAction>();

	public static void Main(string[] args)
	{
		Scenes.Register();
		Run(args.Length > 0 ? args[0] : "CIScenePortrait", Console.In);
	}

	public static void Run(string scene, TextReader input)
	{
		Start(scene);
		string line;
		while ((line = input.ReadLine()) != null && Execute(line)) { }
	}

	public static void Start(string scene)
	{
		ToggleClicks.Clear();
		Engine.Start(scene);
	}

	public static bool Execute(string line)
	{
		var parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "wait":
				int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime);
				for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
				break;
			case "click":
				Click(arg);
				Engine.Frame();
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Frame();
				Input.Release();
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
		return !Engine.QuitRequested;
	}

	// NAME may be a path of names, "Cell2/Play": the last is the object, the others its ancestors in order.
	static GameObject FindActive(string path)
	{
		var names = path.Split('/');
		return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == names.Last() && Under(g.transform.parent, names, names.Length - 2));
	}

	static bool Under(Transform t, string[] names, int i)
	{
		if (i < 0) return true;
		for (; t != null; t = t.parent)
			if (t.name == names[i]) return Under(t.parent, names, i - 1);
		return false;
	}

	static void Click(string name)
	{
		var go = FindActive(name);
		var button = go?.GetComponent<Button>();
		var toggle = go?.GetComponent<Toggle>();
		var animated = go?.GetComponent<AnimatedButton>();
		if (animated != null && animated.enabled) animated.onClick.Invoke();
		else if (button != null && button.enabled) button.onClick.Invoke();
		else if (toggle != null && toggle.enabled)
		{
			toggle.isOn = !toggle.isOn;
			if (ToggleClicks.TryGetValue(toggle, out var call)) call();
		}
		else Console.WriteLine("nothing to click: " + name);
	}

	// What a player sees: the scene's name and every active Text under the canvas.
	public static void Show()
	{
		Console.WriteLine("== " + Engine.SceneName);
		foreach (var canvas in Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Canvas>() != null))
			Print(canvas.transform, "");
	}

	static void Print(Transform t, string path)
	{
		foreach (var child in Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf))
		{
			string here = path + child.name;
			var text = child.GetComponent<Text>();
			var toggle = child.GetComponent<Toggle>();
			if (text != null) Console.WriteLine("  " + here + ": " + text.text.Replace("\n", " / "));
			var image = child.GetComponent<Image>();
			if (toggle != null) Console.WriteLine("  " + here + ": " + (toggle.isOn ? "[on]" : "[off]"));
			if (image != null && (image.overrideSprite ?? image.sprite) != null) Console.WriteLine("  " + here + ": [image " + (image.overrideSprite ?? image.sprite).name + "]");
			Print(child, here + "/");
		}
	}
}
