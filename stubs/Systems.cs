// Stand-in for the game engine's services (namespace UnityEngine): time, screen, saved values,
// level loading, input and the immediate-mode GUI. The console host sets the input and the time
// step each frame and opens the level a script asks for; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		/// <summary>Grows by deltaTime times timeScale each frame; the host advances it.</summary>
		public static float time;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	/// <summary>Saved values, kept for as long as the program runs.</summary>
	public static class PlayerPrefs {
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static int GetInt(string key) {
			return values.ContainsKey(key) && values[key] is int ? (int)values[key] : 0;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static float GetFloat(string key) {
			return values.ContainsKey(key) && values[key] is float ? (float)values[key] : 0;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		/// <summary>The level asked for last; the host opens it after the frame.</summary>
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isQuitting;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}

		public static void LoadLevelAsync(string name) {
			loadedLevelName = name;
		}

		public static void Quit() {
			isQuitting = true;
		}
	}

	public enum KeyCode { C, M }

	public enum TouchPhase { Began, Stationary }

	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
		/// <summary>In screen pixels, origin bottom-left.</summary>
		public Vector2 position;
	}

	/// <summary>This frame's input, set by the host.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}

		public static float GetAxis(string axisName) {
			return axes.ContainsKey(axisName) ? axes[axisName] : 0;
		}
	}

	public class Texture2D : Object {
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		/// <summary>This frame's click in screen pixels, origin top-left; the first button under it takes it.</summary>
		public static Vector2? click;
		/// <summary>The buttons drawn this frame: style name and screen rect.</summary>
		public static readonly List<string> buttons = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style) {
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect screenRect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			buttons.Add((style == null ? text : style.name + (style.normal.background ? " (" + style.normal.background.name + ")" : "")) + " " + screenRect);
			if (click == null || !screenRect.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text) {
		}
	}
}
