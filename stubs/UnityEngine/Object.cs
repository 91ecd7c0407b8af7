// Stand-in for the Unity engine's object model (UnityEngine): objects with children and components, transforms,
// and the script calls (coroutines, Invoke, SendMessage, Instantiate, Destroy) that src/ makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (!a || !b) ? (!a && !b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		internal Object ShallowCopy() => (Object)MemberwiseClone();
		internal virtual void OnCloned() { }

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
		/// <summary>
		/// Gives only the name here, while Unity also appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Register(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Engine.AwakeTree(this);
			else Engine.StopCoroutinesOf(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is UI.Graphic && !(transform is RectTransform)) Engine.UseRectTransform(this);
			components.Add(c);
			if (activeInHierarchy && !Engine.building) Engine.Wake(c);
			return c;
		}

		public bool CompareTag(string t) => tag == t;
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value);
		/// <summary>
		/// Compares the whole name, so a name holding '/' is not read as a path through parents as
		/// Unity reads it.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject?.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public bool CompareTag(string t) => gameObject.CompareTag(t);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it calls no OnEnable or OnDisable, which Unity does when a
		/// behaviour is switched on or off.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double resumeAt;
		internal long frame;
		internal bool done;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal override void OnCloned()
		{
			parentTransform = null;
			children = new List<Transform>();
		}

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			// Only position and rotation are kept here; Unity, keeping the world placement, also
			// adjusts localScale, which stays unchanged in this stub.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, v);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 p = (parentTransform == null ? v : parentTransform.InverseTransformPoint(v)) - localPosition;
			p = Quaternion.Inverse(localRotation) * p;
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
	}

	public class RectTransform : Transform
	{
	}
}
