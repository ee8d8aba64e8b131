// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): components that hold
// what they would show; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);

		/// <summary>Every listener runs, each in its own guard, as Unity does.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToList()) World.Guard(() => call());
		}

		/// <summary>For Instantiate: listeners on the original's parts are pointed at the copy's parts.</summary>
		internal UnityEvent Copy(Func<Object, Object> map)
		{
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy.calls = calls.Select(c => c.Target is Object target
				? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(target), c.Method)
				: c).ToList();
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public bool interactable { get; set; } = true;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Scrollbar : Behaviour
	{
		public float value { get; set; }
	}

	public class ScrollRect : Behaviour
	{
		public Scrollbar verticalScrollbar { get; set; }
	}
}
