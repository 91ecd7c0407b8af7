// Stand-in for DOTween (DG.Tweening): the tweens that src/ starts run over their time each frame, after SetDelay,
// with SetEase, SetRelative and OnComplete when done; DOKill stops a target's tweens, DORewind returns them to
// their start.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad, OutQuad, InOutCubic }
	/// <summary>
	/// The rotate shortcuts ignore RotateMode and always slerp along the shortest path. In DOTween,
	/// FastBeyond360 lets a rotation pass 360 degrees.
	/// </summary>
	public enum RotateMode { Fast, FastBeyond360 }
	public delegate void TweenCallback();

	public class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool relative, started;
		internal TweenCallback onComplete;
		internal Action<float> apply;
		internal Action begin, rewind;
	}

	public class Tweener : Tween { }
	public class Sequence : Tween { }

	public static class DOTween
	{
		static List<Tween> tweens = new List<Tween>();

		static DOTween() { Engine.FrameUpdate += Update; }

		public static Sequence Sequence() => new Sequence();
		internal static void KillAll() => tweens.Clear();

		internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, T> add, Func<T, T, float, T> lerp)
		{
			var t = new Tweener { target = target, duration = duration };
			T from = default, to = end;
			t.begin = () => { from = get(); to = t.relative ? add(from, end) : end; };
			t.apply = k => set(lerp(from, to, k));
			t.rewind = () => set(from);
			tweens.Add(t);
			return t;
		}

		internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
			To(target, get, set, end, duration, (a, b) => a + b, Vector3.Lerp);

		internal static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration) =>
			To(target, get, set, end, duration, (a, b) => a + b, (a, b, k) => a + (b - a) * k);

		internal static Tweener Punch(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato)
		{
			var t = To(target, get, set, punch, duration, (a, b) => a, (a, b, k) =>
				k >= 1 ? a : a + punch * (float)(Math.Sin(k * Math.PI * Math.Max(1, vibrato)) * (1 - k)));
			t.ease = Ease.Linear;
			return t;
		}

		static float Eased(Ease e, float k)
		{
			switch (e)
			{
				case Ease.InQuad: return k * k;
				case Ease.OutQuad: return k * (2 - k);
				case Ease.InOutCubic: return k < 0.5f ? 4 * k * k * k : 1 - (float)Math.Pow(-2 * k + 2, 3) / 2;
				default: return k;
			}
		}

		static void Update()
		{
			foreach (var t in tweens.ToList())
			{
				if (!tweens.Contains(t)) continue;
				if (t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				if (t.elapsed + 1e-6 < t.delay) continue;
				if (!t.started) { t.started = true; t.begin(); }
				float k = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.duration);
				if (k > 1 - 1e-5f) k = 1;
				t.apply(Eased(t.ease, k));
				if (k >= 1)
				{
					tweens.Remove(t);
					t.onComplete?.Invoke();
				}
			}
		}

		internal static int Kill(object target, bool rewind)
		{
			var mine = tweens.Where(t => t.target == target).ToList();
			foreach (var t in mine)
			{
				if (rewind && t.started) t.rewind();
				tweens.Remove(t);
			}
			return mine.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
			DOTween.To(t, () => t.localPosition, v => t.localPosition = v, end, duration);

		// One axis of a vector moves; the others stay as they are.
		public static Tweener DOLocalMoveX(this Transform t, float end, float duration) =>
			DOTween.To(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), end, duration);

		public static Tweener DOLocalMoveZ(this Transform t, float end, float duration) =>
			DOTween.To(t, () => t.localPosition.z, z => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z), end, duration);

		public static Tweener DOScaleX(this Transform t, float end, float duration) =>
			DOTween.To(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), end, duration);

		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.To(t, () => t.localRotation, q => t.localRotation = q, Quaternion.Euler(end), duration, (a, b) => a * b, Quaternion.Slerp);

		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.To(t, () => t.rotation, q => t.rotation = q, Quaternion.Euler(end), duration, (a, b) => a * b, Quaternion.Slerp);

		/// <summary>
		/// Elasticity is ignored here. In DOTween it sets how far the punch swings back past its
		/// start.
		/// </summary>
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
			DOTween.Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato);

		public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false) =>
			DOTween.Punch(t, () => t.localPosition, v => t.localPosition = v, punch, duration, vibrato);

		public static Tweener DOFieldOfView(this Camera c, float end, float duration) =>
			DOTween.To(c, () => c.fieldOfView, v => c.fieldOfView = v, end, duration);

		/// <summary>
		/// The complete argument is ignored, so tweens always stop where they are. DOTween's
		/// DOKill(true) first jumps them to their end.
		/// </summary>
		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, false);
		/// <summary>
		/// Started tweens are reset to their start values and then removed. DOTween's DORewind
		/// keeps them alive, paused at their start.
		/// </summary>
		public static int DORewind(this Component target, bool includeDelay = true) => DOTween.Kill(target, true);
	}
}
