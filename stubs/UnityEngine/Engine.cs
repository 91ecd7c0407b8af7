// Stand-in for the Unity engine's player loop (UnityEngine): it keeps the scene's objects, calls the scripts' Awake,
// Start, FixedUpdate, Update and OnTrigger* as the engine does, runs coroutines, Invoke and tweens, loads scenes
// from the builders that the host registers, and steps a fixed game time. The host drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame moves Time.time by this fixed step and runs FixedUpdate exactly once, whereas
		/// in Unity the frame time varies and FixedUpdate may run zero or several times in a frame.
		/// </summary>
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static bool buildingPrefab;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static List<Action> nextFrame = new List<Action>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static string pendingScene;
		static AsyncOperation pendingLoad;
		internal static event Action FrameUpdate;

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects.ToList();

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab(string path, Func<GameObject> build) => prefabBuilders[path] = build;

		// Drops every object and pending call, then loads the scene: a fresh start of the player.
		public static void Start(string scene)
		{
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			coroutines.Clear(); invokes.Clear(); nextFrame.Clear(); toDestroy.Clear(); prefabs.Clear();
			Time.time = 0; QuitRequested = false; Input.pressed.Clear();
			// The generator is reseeded with 0 at each start, so runs repeat, whereas Unity seeds
			// Random differently at each launch.
			Random.source = new System.Random(0);
			DG.Tweening.DOTween.KillAll();
			Physics.Reset();
			LoadNow(scene);
		}

		internal static void Register(GameObject go)
		{
			if (!buildingPrefab) objects.Add(go);
		}

		internal static GameObject Prefab(string path)
		{
			if (!prefabs.TryGetValue(path, out var go) && prefabBuilders.TryGetValue(path, out var build))
			{
				bool was = building; building = buildingPrefab = true;
				try { prefabs[path] = go = build(); }
				finally { building = was; buildingPrefab = false; }
			}
			return go;
		}

		public static void LoadScene(string name, AsyncOperation op = null)
		{
			pendingScene = name;
			pendingLoad = op;
		}

		static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			Debug.Log("[scene] " + name);
			SceneName = name;
			var before = new HashSet<GameObject>(objects);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var go in objects.Where(g => !before.Contains(g)).ToList()) if (go.activeInHierarchy) AwakeTree(go);
		}

		static long frameCount;

		public static void Frame()
		{
			frameCount++;
			var live = objects.Where(g => g.activeInHierarchy).ToList();
			foreach (var b in Behaviours(live)) if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			// Answers from the platform arrive once the new objects have started.
			var posted = nextFrame.ToList();
			nextFrame.Clear();
			foreach (var a in posted) Guard(a);
			foreach (var b in Behaviours(live)) Call(b, "FixedUpdate");
			Physics.Step();
			// Frame calls no LateUpdate, which Unity calls on every enabled script after Update
			// each frame.
			foreach (var b in Behaviours(live)) Call(b, "Update");
			foreach (var co in coroutines.ToList()) if (!co.done && Ready(co)) Step(co);
			coroutines.RemoveAll(c => c.done);
			foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-6).ToList())
			{
				invokes.Remove(inv);
				if (inv.owner) Call(inv.owner, inv.method);
			}
			FrameUpdate?.Invoke();
			Time.time += FrameTime;
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingScene != null)
			{
				var name = pendingScene; var op = pendingLoad;
				pendingScene = null; pendingLoad = null;
				LoadNow(name);
				if (op != null) op.isDone = true;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> live) =>
			live.SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();

		internal static void NextFrame(Action a) => nextFrame.Add(a);

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = Find(b.GetType(), name);
			if (m == null) return;
			Guard(() =>
			{
				var result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e && name == "Start") b.StartCoroutine(e);
			});
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

		internal static void AwakeTree(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList())
				foreach (var c in g.components.ToList()) Wake(c);
		}

		internal static void UseRectTransform(GameObject go)
		{
			var old = go.transform;
			var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentTransform = old.parentTransform, children = old.children };
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
			foreach (var child in rt.children) child.parentTransform = rt;
			go.components[0] = rt;
		}

		internal static void SendMessage(GameObject go, string method, object value)
		{
			// A method that no script defines is skipped silently, whereas Unity's SendMessage,
			// which requires a receiver by default, logs an error.
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, method, value);
		}

		// Coroutines: a stack of nested enumerators, each resumed when what it waits on is ready.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (!co.owner || (co.owner.gameObject != null && !co.owner.gameObject.activeInHierarchy)) { co.done = true; return false; }
			if (co.frame == frameCount) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time + 1e-6 >= co.resumeAt;
				case AsyncOperation op: return op.isDone;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more = false;
				Guard(() => more = top.MoveNext());
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = top.Current;
				co.frame = frameCount;
				if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
		}

		internal static void StopCoroutinesOf(GameObject go)
		{
			var tree = new HashSet<GameObject>(Tree(go));
			foreach (var co in coroutines.Where(c => c.owner.gameObject != null && tree.Contains(c.owner.gameObject))) co.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

		internal static void KeepOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keepOnLoad = true;
		}

		internal static void Destroy(Object obj)
		{
			if (obj) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			// No OnDisable or OnDestroy is called on the destroyed scripts, which Unity calls
			// before it removes them.
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)obj;
			go.transform.parent?.children.Remove(go.transform);
			foreach (var g in Tree(go).ToList())
			{
				g.destroyed = true;
				foreach (var comp in g.components) comp.destroyed = true;
				objects.Remove(g);
			}
		}

		// Instantiate: copies the tree with its components and field values; references inside the tree point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool was = building; building = true;
			GameObject copy;
			try { copy = CopyTree(src, null, map); }
			finally { building = was; }
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = (GameObject)src.ShallowCopy();
			go.components = new List<Component>();
			go.keepOnLoad = false;
			map[src] = go;
			Register(go);
			foreach (var c in src.components)
			{
				var cc = (Component)c.ShallowCopy();
				cc.gameObject = go;
				if (cc is MonoBehaviour b) b.awoken = b.started = false;
				cc.OnCloned();
				go.components.Add(cc);
				map[c] = cc;
			}
			go.transform.parentTransform = parent;
			parent?.children.Add(go.transform);
			foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Only direct fields, arrays and generic lists of objects are redirected to the copies, so
		/// a reference inside a nested plain class keeps pointing at the original, whereas Unity's
		/// Instantiate redirects serialized references at any depth.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
					else if (v is UnityEventBase ev) f.SetValue(c, ev.Copy());
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
						f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
						f.SetValue(c, nl);
					}
				}
		}
	}
}
