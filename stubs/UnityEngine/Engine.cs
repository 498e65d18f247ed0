// Stand-in for Unity's engine services: time, input, screen, levels, preferences, log and immediate-mode GUI.
// Input, screen and levels come from Host; GUI calls are recorded for Host to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }

		public static float time
		{
			get { return (float)Host.now; }
		}
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKey
		{
			get { return held.Count > 0; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down.Contains(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up.Contains(KeyCode.Mouse0 + button);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return down.Contains(Button(buttonName));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return up.Contains(Button(buttonName));
		}

		static KeyCode Button(string buttonName)
		{
			return buttonName == "Fire1" ? KeyCode.Mouse0 : KeyCode.Mouse1;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool lockCursor { get; set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath { get; internal set; }

		public static void LoadLevel(int index)
		{
			Host.nextLevel = index;
		}

		public static void LoadLevel(string name)
		{
			Host.nextLevel = Host.LevelIndex(name);
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static string Get(string key)
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] pair = line.Split('\t');
						values[pair[0]] = pair[1];
					}
				}
			}
			string value;
			return values.TryGetValue(key, out value) ? value : "0";
		}

		static void Set(string key, string value)
		{
			Get(key);
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static float GetFloat(string key)
		{
			float value;
			float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Host.Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Host.Write("Error", message);
		}
	}

	public static class GUI
	{
		internal static List<Rect> groups = new List<Rect>();

		public static Color color { get; set; }
		public static int depth { get; set; }

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			Host.Draw(position, image, null, 0);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Host.Draw(position, null, text, style.fontSize);
		}

		public static void BeginGroup(Rect position)
		{
			if (groups.Count > 0)
			{
				position.x += groups[groups.Count - 1].x;
				position.y += groups[groups.Count - 1].y;
			}
			groups.Add(position);
		}

		public static void EndGroup()
		{
			groups.RemoveAt(groups.Count - 1);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (!Input.held.Contains(KeyCode.Mouse0) || !position.Contains(mouse))
			{
				return value;
			}
			return leftValue + (mouse.x - position.x) / position.width * (rightValue - leftValue);
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUIUtility
	{
		// Nothing is rendered, so a rotation of the GUI has nothing to turn.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public enum KeyCode
	{
		None,
		Return,
		Escape,
		Space,
		T,
		LeftShift,
		F12,
		Mouse0,
		Mouse1
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public enum ForceMode
	{
		Force
	}
}
