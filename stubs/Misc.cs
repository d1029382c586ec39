// Stand-in for the engine: time, input, screen, application, preferences, resources, logging.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		internal static float levelLoadTime;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public enum KeyCode {
		Tab, Escape, A, B, C, D, E, F, G, L, M, P, Q, R, S, U, W, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
	}

	public static class Input {
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static float scroll;

		internal static void Hold(KeyCode key, bool held) { if (held) next.Add(key); else next.Remove(key); }
		internal static void NextFrame() { before = now; now = new HashSet<KeyCode>(next); }

		static KeyCode Named(string name) {
			KeyCode k;
			// Only one-letter key names resolve here, so names such as "space" or "up" throw,
			// unlike Unity, which accepts its full set of key names.
			if (name.Length == 1 && Enum.TryParse(name.ToUpperInvariant(), out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { KeyCode k = KeyCode.Mouse0 + button; return before.Contains(k) && !now.Contains(k); }

		public static float GetAxis(string axisName) {
			if (axisName == "Mouse ScrollWheel") return scroll;
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed at 1024 by 768 here, unlike Unity, which reports the real window or
		/// display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
		public static void LoadLevel(int index) { EngineHost.LoadScene(Engine.scenes[index].Key); }
		public static void Quit() { EngineHost.quitRequested = true; }

		// Nothing is drawn, so the capture is an empty file.
		public static void CaptureScreenshot(string filename, int superSize) { System.IO.File.WriteAllBytes(filename, new byte[0]); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this in-memory dictionary for the run and are never saved, unlike
		/// Unity, which persists them between sessions.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	// The art is missing: every load gives a blank placeholder named after the asset.
	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = name;
			return o;
		}
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) {}
		public static void DrawSphere(Vector3 center, float radius) {}
		public static void DrawLine(Vector3 from, Vector3 to) {}
	}
}

// Only there for the scripts' using of the namespace.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {}
}
