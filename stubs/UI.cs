// Stand-in for the engine's UI and event system: plain holders of what the scripts set; the host
// side says which UI object is under the pointer.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {
	public sealed class Canvas : Behaviour {}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public bool IsActive() { return enabled && go != null && go.activeInHierarchy; }
	}

	public sealed class Text : Graphic {
		public string text = "";
	}

	public sealed class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public struct ColorBlock {
		public Color normalColor;
	}

	public sealed class Button : Behaviour {
		public bool interactable = true;
		public ColorBlock colors;

		// Listeners added by code are not copied with the button, as in the engine.
		public sealed class ButtonClickedEvent {
			List<UnityAction> calls = new List<UnityAction>();
			public void AddListener(UnityAction call) { calls.Add(call); }
			public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public sealed class LayoutElement : Behaviour {
		public float minWidth = -1;
	}
}

namespace UnityEngine.EventSystems {

	public sealed class EventSystem : Behaviour {
		public bool IsPointerOverGameObject() { return EngineHost.pointerOver != null; }
	}

	public class PointerEventData {}

	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
