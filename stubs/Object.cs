// Stand-in for the engine: base object, copying (Instantiate), end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {}

	public class UnityException : Exception {}

	public class Object {
		internal bool destroyed;
		string objName = "";

		public string name {
			get { Component c = this as Component; return c != null && (object)c.gameObject != null ? c.gameObject.name : objName; }
			set { Component c = this as Component; if (c != null && (object)c.gameObject != null) c.gameObject.name = value; else objName = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) {
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Copy.Make(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy.Make(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (go is T) found.Add(go as T);
				foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add(c as T);
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	// Deep copy of an object tree, the way the engine copies its serialized fields.
	static class Copy {
		internal static Object Make(Object original, Vector3? position, Quaternion? rotation) {
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			Vector3 worldPos = srcRoot.transform.position;
			Quaternion worldRot = srcRoot.transform.rotation;
			GameObject root = CopyObject(srcRoot, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			root.name = srcRoot.name + "(Clone)";
			Transform t = root.transform;
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			else { t.localPosition = worldPos; t.localRotation = worldRot; }
			Engine.AwakePending();
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject dst = new GameObject(src.name);
			if (src.transform is RectTransform) dst.MakeRect();
			// The layer is not carried over to the copy here, unlike Unity's Instantiate, which
			// keeps each object's layer.
			dst.tag = src.tag;
			dst.activeSelfValue = src.activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null) dst.transform.Attach(parent, -1);
			foreach (Component c in src.components.ToArray()) {
				if (c is Transform || c.destroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in src.transform.children.ToArray()) CopyObject(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static bool Serialized(FieldInfo f) {
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!Serialized(f)) continue;
					object v;
					if (CopyValue(f.GetValue(src), map, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool CopyValue(object v, Dictionary<object, object> map, out object result) {
			result = v;
			if (v == null) return true;
			Object uo = v as Object;
			if (uo != null) { object m; if (map.TryGetValue(uo, out m)) result = m; return true; }
			if (v is string || v.GetType().IsValueType) return true;
			if (v is Array) {
				Array a = (Array)v;
				if (a.Rank != 1) return false;
				Type et = a.GetType().GetElementType();
				Array na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), map, out e)) na.SetValue(e, i); }
				result = na;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) { object ne; CopyValue(e, map, out ne); nl.Add(ne); }
				result = nl;
				return true;
			}
			// Other reference values, such as instances of plain serializable classes, are
			// skipped, so the copy keeps whatever its own constructor set, unlike Unity, which
			// copies such objects field by field.
			return false;
		}
	}
}
