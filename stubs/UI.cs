// Stand-in for the engine's UI and event system: plain holders of what the scripts set; the host
// side says which UI object is under the pointer.
using System;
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
		public bool IsActive() { return isActiveAndEnabled; }
	}

	public sealed class Text : Graphic {
		public string text = "";
	}

	public sealed class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.grey, disabledColor = Color.grey };
	}

	public sealed class Button : Selectable {
		// Listeners added by code are not copied with the button, as in the engine.
		public sealed class ButtonClickedEvent {
			List<UnityAction> calls = new List<UnityAction>();
			public void AddListener(UnityAction call) { calls.Add(call); }
			public void RemoveAllListeners() { calls.Clear(); }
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
		static EventSystem detached;

		// The scene's event system, or a detached one when the scene has none.
		public static EventSystem current {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.destroyed || !go.activeInHierarchy) continue;
					EventSystem e = go.GetComponent<EventSystem>();
					if (e != null && e.enabled) return e;
				}
				return detached ?? (detached = new EventSystem());
			}
		}

		public bool IsPointerOverGameObject() { return EngineHost.pointerOver != null; }
	}

	public class PointerEventData {
		public PointerEventData(EventSystem eventSystem) {}
	}

	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
