// Stand-in for the engine: components, behaviours, scripts and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go == null ? null : go.transform; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return go.GetComponentInParent(type); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// Changing enabled in this stub is only a field write and sends no OnEnable or OnDisable,
		/// while Unity calls those messages when a behaviour is toggled.
		/// </summary>
		public bool enabled = true;
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;
		internal float resumeAt;
		internal int lastFrame;

		internal bool Ready() {
			if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
			if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
			// In this stub, any yield other than WaitForSeconds or a Coroutine, including
			// WaitForEndOfFrame, just resumes on a later frame. Unity resumes WaitForEndOfFrame at
			// the end of the same frame.
			return true;
		}

		internal void Step() {
			lastFrame = Engine.frameCount;
			waitFor = null;
			try {
				if (!routine.MoveNext()) { done = true; return; }
			} catch (Exception e) {
				Engine.LogException(e);
				done = true;
				return;
			}
			if (done) return;
			object y = routine.Current;
			if (y is WaitForSeconds) { waitFor = y; resumeAt = Time.time + ((WaitForSeconds)y).seconds; }
			else if (y is Coroutine) waitFor = y;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Run((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Run(IEnumerator routine, string methodName) {
			if (destroyed || go == null || !go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}
}
