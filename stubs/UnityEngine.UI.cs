// Stand-in for Unity's UI, event and event-system API (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems), with only what src/ and the example's scene and host call. Nothing is
// drawn: the graphics keep the text, sprite and colour the scripts set. A button's onClick runs only
// while it is active, enabled and interactable.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
		internal override UnityEventBase Copy()
		{
			UnityEvent e = (UnityEvent)MemberwiseClone();
			e.calls = new List<UnityAction>(calls);
			return e;
		}
	}

	[System.Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
		internal override UnityEventBase Copy()
		{
			UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone();
			e.calls = new List<UnityAction<T0>>(calls);
			return e;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour {}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) {}
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, EventSystems.IPointerClickHandler
	{
		[System.Serializable] public class ButtonClickedEvent : Events.UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			if (gameObject.activeInHierarchy && enabled && interactable) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement {}

namespace UnityEngine.Audio {}
