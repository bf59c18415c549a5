// Stand-in for the game engine: host state (time, screen, settings, scenes, saved preferences,
// resources) and input that the host sets for the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1280 by 720 screen, where Unity reports the real window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class QualitySettings {
		public static int masterTextureLimit;
	}

	public static class Application {
		public static string loadedLevelName { get { return Host.SceneName; } }

		public static int loadedLevel { get { return Host.level; } }

		/// <summary>The load happens at the end of the frame, as the engine does it.</summary>
		public static void LoadLevel(int index) {
			Host.LoadLevel(index);
		}

		public static void LoadLevel(string name) {
			Host.LoadLevel(name);
		}

		public static void Quit() {
			Host.Quitting = true;
		}
	}

	/// <summary>Saved settings: a plain file of "key=value" lines where the host names one, else memory.</summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		internal static void Open(string path) {
			file = path;
			values = new Dictionary<string, string>();
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString();
			// Each set writes the file at once in this stub, where Unity keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static string GetString(string key, string defaultValue = "") {
			return values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			Save();
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		public static void Save() {
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Host.resources.TryGetValue(path, out Object o) ? o : null;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyUp(KeyCode key) {
			return keysUp.Contains(key);
		}

		internal static void Clear() {
			touches = new Touch[0];
			keysUp.Clear();
		}
	}

	public class Camera : Behaviour {
		/// <summary>World units per screen pixel of the plain linear mapping.</summary>
		public const float UnitsPerPixel = 0.1f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 at = transform.position;
			// Plain offset from the camera position at a fixed scale, ignoring projection and
			// rotation; Unity projects through the camera.
			return new Vector3(at.x + (position.x - Screen.width / 2f) * UnitsPerPixel, at.y + (position.y - Screen.height / 2f) * UnitsPerPixel, at.z + position.z);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
