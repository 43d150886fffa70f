// Stand-in for Unity's input, time, preferences, application, handheld and debug services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended
	}

	public enum KeyCode
	{
		Escape
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by the player loop from the typed commands; positions have their origin at the bottom left.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration = new Vector3 (0, 0, -1);
		public static Vector3 mousePosition;
		internal static float scroll;
		internal static bool escape;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		/// <summary>
		/// The button number, key and axis name are ignored: any touch counts as a held button,
		/// back as any key press, and scroll as every axis.
		/// </summary>
		public static bool GetMouseButton (int button) { return touches.Length > 0; }
		public static bool GetKeyDown (KeyCode key) { return escape; }
		public static float GetAxis (string axisName) { return scroll; }
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Fixed at 30 frames a second of game time, not the real time between frames that Unity
		/// measures.
		/// </summary>
		public static float time { get { return frameCount / 30f; } }
	}

	// Kept as key=value lines in a plain text file.
	public static class PlayerPrefs
	{
		static string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values {
			get { return values ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> (); }
		}

		public static string GetString (string key) { return Values.GetValueOrDefault (key, ""); }
		public static void SetString (string key, string value) { Values [key] = value; }
		public static int GetInt (string key) { return int.TryParse (GetString (key), out int i) ? i : 0; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }

		public static void Save ()
		{
			File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor, Android
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The scene is built at the end of the frame.
		public static void LoadLevel (int index)
		{
			PlayerLoop.level = index;
		}

		public static void OpenURL (string url)
		{
			PlayerLoop.Trace ("OpenURL " + url);
		}

		public static void Quit ()
		{
			PlayerLoop.Trace ("Quit");
			PlayerLoop.quit = true;
		}
	}

	public enum AndroidActivityIndicatorStyle
	{
		Large
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style)
		{
			PlayerLoop.Trace ("activity indicator style " + style);
		}

		public static void StartActivityIndicator ()
		{
			PlayerLoop.Trace ("activity indicator started");
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			PlayerLoop.Trace (message.ToString ());
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
