// Stand-in for the engine: game objects, their components, activation and lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool prefab;
		Transform t;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			t = new Transform();
			Attach(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && (t.parent == null ? !prefab : t.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Toggling here sends no OnEnable or OnDisable to the object's scripts, while Unity sends
		/// both when activation changes.
		/// </summary>
		public void SetActive(bool value) {
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was && !activeInHierarchy) StopCoroutinesBelow(t);
			if (value) Engine.AwakePending();
		}

		static void StopCoroutinesBelow(Transform tr) {
			foreach (Component c in tr.gameObject.components) if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			foreach (Transform child in tr.children) StopCoroutinesBelow(child);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.pendingAwake.Add((MonoBehaviour)c);
		}

		// Swaps the Transform for a RectTransform, keeping place and children.
		internal RectTransform MakeRect() {
			RectTransform r = t as RectTransform;
			if (r != null) return r;
			r = new RectTransform();
			r.gameObject = this;
			r.TakeOver(t);
			components[components.IndexOf(t)] = r;
			t.destroyed = true;
			t = r;
			return r;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform)) return MakeRect();
			if (type == typeof(Transform)) return t;
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is UI.Graphic || c is UI.Button || c is Canvas || c is UI.LayoutElement) MakeRect();
			Attach(c);
			Engine.AwakePending();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(t, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform tr, List<T> found) {
			if (!tr.gameObject.activeInHierarchy) return;
			foreach (Component c in tr.gameObject.components) if (!c.destroyed && c is T) found.Add((T)(object)c);
			foreach (Transform child in tr.children) Collect(child, found);
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type) {
			for (Transform p = t; p != null; p = p.parent) {
				if (!p.gameObject.activeInHierarchy) continue;
				Component c = p.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		/// <summary>
		/// The name is compared whole, so a name containing slashes never matches a child here,
		/// whereas Unity's Find treats slashes as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
