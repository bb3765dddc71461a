// Stand-in for the Unity engine's services: time, input, screen, prefs, application, debug output and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum KeyCode { A, D, E, Q, S, W }

	// The host sets the touches, the held keys and mouse button 0 for each frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool mouseButton;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool held, down, up;

		internal static void NextFrame()
		{
			down = mouseButton && !held;
			up = !mouseButton && held;
			held = mouseButton;
		}

		/// <summary>
		/// Only button 0 is tracked, so any other button reads false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which keeps prefs between
		/// runs.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum SystemLanguage { English, Japanese, Unknown }

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static SystemLanguage systemLanguage
		{
			get
			{
				var l = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				return l == "ja" ? SystemLanguage.Japanese : l == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class GUI
	{
		// Where the host clicked in this frame, in screen points from the top left.
		public static Vector2? click;
		public static bool Button(Rect rect, string text) { return click.HasValue && rect.Contains(click.Value); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			if (Engine.Assets.TryGetValue(path, out asset))
			{
				return asset;
			}
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
