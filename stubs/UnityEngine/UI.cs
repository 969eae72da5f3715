// Stand-in for the game engine's UI (UnityEngine.UI: Text, Image, Button), its events
// (UnityEngine.Events) and its event system namespace, which the scripts only name in a using.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// A copied button starts with no listeners.
		/// </summary>
		internal override Component Copy()
		{
			Button copy = (Button)base.Copy();
			copy.onClick = new ButtonClickedEvent();
			return copy;
		}
	}
}
