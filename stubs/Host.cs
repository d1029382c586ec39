// Stand-in for the engine: the player loop, scene loading and the host side (EngineHost) that the
// example and the tests drive. EngineHost is not engine API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> awoken = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool building, inFrame;
		internal static int frameCount;
		internal static string pendingLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[key] = m;
			return m;
		}

		internal static void LogException(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static void Send(Component c, string message) {
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null) return;
			try { m.Invoke(c, null); } catch (Exception e) { LogException(e); }
		}

		internal static void SendToObject(GameObject go, string message) {
			if (go == null) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Send(c, message);
		}

		// Awake of every script whose object is in the scene and active, in creation order.
		internal static void AwakePending() {
			if (building) return;
			int i = 0;
			while (i < pendingAwake.Count) {
				MonoBehaviour b = pendingAwake[i];
				if (b.destroyed || b.awoken) { pendingAwake.RemoveAt(i); continue; }
				if (!b.gameObject.activeInHierarchy) { i++; continue; }
				pendingAwake.RemoveAt(i);
				b.awoken = true;
				awoken.Add(b);
				int expected = pendingAwake.Count;
				Send(b, "Awake");
				if (pendingAwake.Count != expected) i = 0;
			}
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// A frame in this stub sends only Start, Update, LateUpdate and the mouse messages.
		/// Unity's player loop also runs FixedUpdate, OnEnable, OnDisable and other messages.
		/// </summary>
		internal static void Frame(float deltaTime) {
			inFrame = true;
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			MouseMessages();

			MonoBehaviour[] list = awoken.ToArray();
			foreach (MonoBehaviour b in list) if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in list) if (b.started && Runs(b)) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.lastFrame != frameCount && c.Ready()) c.Step();
			}
			// A coroutine whose awaited one ended in this pass goes on in the same frame.
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.waitFor is Coroutine && c.lastFrame != frameCount && c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in list) b.coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in list) if (b.started && Runs(b)) Send(b, "LateUpdate");

			DestroyDue();
			awoken.RemoveAll(b => b.destroyed);
			inFrame = false;
			if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; LoadScene(s); }
		}

		static GameObject lastMouseOver, lastPointerOver;

		static void MouseMessages() {
			GameObject over = EngineHost.mouseOver && EngineHost.mouseOver.activeInHierarchy ? EngineHost.mouseOver : null;
			if (over != lastMouseOver) {
				if (lastMouseOver != null) SendToObject(lastMouseOver, "OnMouseExit");
				if (over != null) SendToObject(over, "OnMouseEnter");
			}
			lastMouseOver = over;
			if (over != null) {
				SendToObject(over, "OnMouseOver");
				// Only OnMouseDown is sent for the left button here. Unity also sends OnMouseDrag,
				// OnMouseUp and OnMouseUpAsButton.
				if (Input.GetMouseButtonDown(0)) SendToObject(over, "OnMouseDown");
			}
			GameObject pointer = EngineHost.pointerOver ? EngineHost.pointerOver : null;
			// Only the hovered object itself gets OnPointerEnter and OnPointerExit here, with a
			// blank PointerEventData. Unity's event system also notifies the object's parents and
			// fills in the event data.
			if (pointer != lastPointerOver) {
				UnityEngine.EventSystems.PointerEventData data = new UnityEngine.EventSystems.PointerEventData();
				if (lastPointerOver != null)
					foreach (Component c in lastPointerOver.components.ToArray())
						if (c is UnityEngine.EventSystems.IPointerExitHandler) Guard(() => ((UnityEngine.EventSystems.IPointerExitHandler)c).OnPointerExit(data));
				if (pointer != null)
					foreach (Component c in pointer.components.ToArray())
						if (c is UnityEngine.EventSystems.IPointerEnterHandler) Guard(() => ((UnityEngine.EventSystems.IPointerEnterHandler)c).OnPointerEnter(data));
			}
			lastPointerOver = pointer;
		}

		static void Guard(Action a) { try { a(); } catch (Exception e) { LogException(e); } }

		static void DestroyDue() {
			List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(p => p.Value <= Time.time);
			destroyQueue.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.transform.Attach(null, -1);
				foreach (Component c in go.components) DestroyComponent(c);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			Component comp = (Component)o;
			if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
			DestroyComponent(comp);
		}

		/// <summary>
		/// No OnDestroy message is sent to a destroyed script in this stub, unlike Unity, which
		/// calls it.
		/// </summary>
		static void DestroyComponent(Component c) {
			if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			c.destroyed = true;
		}

		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

		internal static void LoadScene(string name) {
			int index = scenes.FindIndex(p => p.Key == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			pendingAwake.RemoveAll(b => b.destroyed);
			awoken.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			lastMouseOver = lastPointerOver = null;
			EngineHost.mouseOver = EngineHost.pointerOver = null;
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			building = true;
			try { scenes[index].Value(); } finally { building = false; }
			AwakePending();
		}
	}

	public static class EngineHost {
		static float scrollNext;

		public static void RegisterScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(string name) {
			if (Engine.inFrame) Engine.pendingLoad = name;
			else Engine.LoadScene(name);
		}

		public static void Frame(float deltaTime) {
			Input.scroll = scrollNext;
			scrollNext = 0;
			Engine.Frame(deltaTime);
		}

		// Takes a built tree out of the scene: a template that is never found, awoken or updated.
		public static void MakePrefab(GameObject go) {
			go.prefab = true;
			Unlist(go.transform);
		}

		static void Unlist(Transform t) {
			Engine.objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.components) if (c is MonoBehaviour) Engine.pendingAwake.Remove((MonoBehaviour)c);
			foreach (Transform child in t.children) Unlist(child);
		}

		public static void SetKey(KeyCode key, bool held) { Input.Hold(key, held); }
		public static Vector3 mousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
		public static float scroll { get { return scrollNext; } set { scrollNext = value; } }
		public static GameObject mouseOver { get; set; }
		public static GameObject pointerOver { get; set; }
		public static bool quitRequested { get; set; }
	}
}
