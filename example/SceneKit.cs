// Small helpers the scene builders share: they make objects the way the engine's scene files would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
	// A scene object named name under parent (null: at the root).
	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	// A scene object with component T.
	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A template outside the scene: build it, then take it out.
	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		GameObject go = new GameObject(name);
		build(go);
		EngineHost.MakePrefab(go);
		return go;
	}

	// A UI button named name whose click runs the given action.
	public static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	// Every Inspector reference of c that the builder left empty gets a plain child object named
	// after the field, carrying the field's component type (GameObject and Transform fields: the
	// child itself). Lists, prefabs and values are the builder's to set.
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				continue;
			if (!typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject) || f.GetValue(c) as UnityEngine.Object != null)
				continue;
			// The game's own classes are the builder's to hand in.
			if (f.FieldType.Assembly != typeof(GameObject).Assembly)
				continue;
			GameObject child = Obj(f.Name, c.transform);
			if (f.FieldType == typeof(GameObject))
				f.SetValue(c, child);
			else
				f.SetValue(c, child.GetComponent(f.FieldType) ?? child.AddComponent(f.FieldType));
		}
	}
}
