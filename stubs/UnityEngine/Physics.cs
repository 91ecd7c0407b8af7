// Stand-in for the Unity engine's physics (UnityEngine): box colliders, rays to the nearest solid box ahead, and
// trigger enter / exit when a collider of an object with a Rigidbody starts or stops overlapping a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal (Vector3 min, Vector3 max) Bounds()
		{
			var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			var max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				var p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return (min, max);
		}
	}

	public class Rigidbody : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(BoxCollider body, BoxCollider trigger)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Reset() => touching.Clear();

		static IEnumerable<BoxCollider> Live() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = float.MaxValue;
			// Triggers are always skipped, while Unity's default lets rays hit them. A ray
			// starting inside a box hits it at distance 0, whereas Unity ignores that box.
			foreach (var c in Live().Where(c => !c.isTrigger))
			{
				// The box tested is the world-aligned box around the eight turned corners, not the
				// turned box that Unity tests.
				var (min, max) = c.Bounds();
				float near = 0, far = float.MaxValue;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z;
					float d = a == 0 ? direction.x : a == 1 ? direction.y : direction.z;
					float lo = a == 0 ? min.x : a == 1 ? min.y : min.z;
					float hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
					if (Math.Abs(d) < 1e-7f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			var (amin, amax) = a.Bounds();
			var (bmin, bmax) = b.Bounds();
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		internal static void Step()
		{
			var live = Live().ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (var body in live.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (var trigger in live.Where(c => c.isTrigger && c != body))
					if (Overlap(body, trigger)) now.Add((body, trigger));
			foreach (var pair in now.Where(p => !touching.Contains(p))) Send(pair, "OnTriggerEnter");
			// An object that is hidden or gone leaves no exit behind, as in the engine.
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.body.gameObject.activeInHierarchy && p.trigger.gameObject.activeInHierarchy).ToList())
				Send(pair, "OnTriggerExit");
			touching = now;
		}

		static void Send((BoxCollider body, BoxCollider trigger) pair, string message)
		{
			foreach (var b in pair.trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, pair.body);
			foreach (var b in pair.body.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, pair.trigger);
		}
	}
}
