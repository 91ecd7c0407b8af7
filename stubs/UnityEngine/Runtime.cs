// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement): time, input, log, files,
// resources, scenes, and the components whose state src/ reads (Camera, Material, Animator, Animation).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space, A, D }

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
		internal static double time;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		/// <summary>
		/// A pressed key stays down until Release is called, whereas Unity reports GetKeyDown only
		/// in the frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static void Press(KeyCode key) => pressed.Add(key);
		public static void Release() => pressed.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
	}

	public static class Application
	{
		// STANDIN_DATA_PATH points runs and tests at their own folder.
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("STANDIN_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			Debug.Log("[application] quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Does nothing here, whereas Unity changes the screen size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
	}

	public class Texture2D : Object
	{
		public int width, height;

		internal static Texture2D FromFile(string path)
		{
			if (!File.Exists(path)) return null;
			var b = File.ReadAllBytes(path);
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return null;
			int Int(int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
			return new Texture2D { name = Path.GetFileNameWithoutExtension(path), width = Int(16), height = Int(20) };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored here; the sprite simply wraps the whole texture under its
		/// name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, texture = texture };
	}

	public static class Resources
	{
		static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type type)
		{
			var prefab = Engine.Prefab(path);
			if (prefab != null) return prefab;
			var dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (type == typeof(Sprite)) return new Sprite { name = path, texture = Texture2D.FromFile(file) };
			// Any type other than Sprite gets a TextAsset here, whereas Unity returns null when
			// the asset is not of the type asked for.
			return new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	// Reads a local file (a path or file://); there is no network, so anything else gives no texture.
	public class WWW : IDisposable
	{
		public Texture2D texture { get; }
		public WWW(string url) { texture = Texture2D.FromFile(url.StartsWith("file://") ? url.Substring(7) : url); }
		public void Dispose() { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<int, bool> parameters = new Dictionary<int, bool>();
		public static int StringToHash(string name) => name.Aggregate(17, (h, ch) => h * 31 + ch);
		public void SetBool(int id, bool value) => parameters[id] = value;
		public void SetTrigger(int id) => parameters[id] = true;
		internal override void OnCloned() => parameters = new Dictionary<int, bool>(parameters);
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		double endsAt = -1;
		public bool isPlaying => Time.time + 1e-6 < endsAt;

		public bool Play()
		{
			endsAt = Time.time + clip.length;
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Engine.LoadScene(sceneName, op);
			return op;
		}
	}
}
