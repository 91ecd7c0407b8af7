// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): texts, images, buttons,
// toggles, the canvas, and events whose listeners set by the scene survive RemoveAllListeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> persistent = new List<UnityAction>();
		List<UnityAction> runtime = new List<UnityAction>();

		// What the scene file would hold: kept by RemoveAllListeners.
		public void AddPersistentListener(UnityAction call) => persistent.Add(call);
		public void AddListener(UnityAction call) => runtime.Add(call);
		public void RemoveAllListeners() => runtime.Clear();

		public void Invoke()
		{
			foreach (var call in persistent.ToArray()) call();
			foreach (var call in runtime.ToArray()) call();
		}

		internal override UnityEventBase Copy()
		{
			var copy = (UnityEvent)MemberwiseClone();
			copy.persistent = new List<UnityAction>(persistent);
			copy.runtime = new List<UnityAction>();
			return copy;
		}
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}
}
