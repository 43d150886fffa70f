// Stand-in for Unity's player: runs the scenes' behaviours frame by frame, 30 frames a second,
// takes typed commands from standard input as the touch screen, and writes a trace of what happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		public static List<(string name, Rect rect)> drawn = new List<(string, Rect)> ();
		public static TextWriter output = Console.Out;
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		internal static List<(Object target, float time)> destroys = new List<(Object, float)> ();
		internal static int level = -1;
		internal static bool quit;

		public static void Trace (string line)
		{
			output.WriteLine ($"{Time.time,7:0.00} {line}");
		}

		// Clears the whole engine, for a new run in the same process.
		public static void Reset ()
		{
			scenes.Clear ();
			level = -1;
			Clear ();
			drawn.Clear ();
			quit = false;
			Time.frameCount = 0;
			Input.touches = new Touch[0];
			Input.acceleration = new Vector3 (0, 0, -1);
		}

		public static void Run (TextReader input)
		{
			LoadPending ();
			string line;
			while (!quit && (line = input.ReadLine ()) != null)
				Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		}

		static void Command (string[] words)
		{
			float[] n = words.Skip (1).Select (w => float.TryParse (w, out float f) ? f : 0).ToArray ();
			float cx = Screen.width / 2, cy = Screen.height / 2;
			switch (words.FirstOrDefault ()) {
			case null:
				break;
			case "wait":
				for (int i = (int)Math.Round (n [0] * 30); i > 0 && !quit; i--)
					Frame ();
				break;
			case "gui":
				foreach (var item in drawn)
					output.WriteLine ("        " + item.name + " " + item.rect);
				if (Camera.main)
					output.WriteLine ($"        camera at {Camera.main.transform.position} turned {Camera.main.transform.eulerAngles} field of view {Camera.main.fieldOfView}");
				break;
			case "tap":
				Fingers (new[] { At (words) }, new[] { At (words) }, 0);
				break;
			case "hold":
				Fingers (new[] { At (words) }, new[] { At (words) }, n [n.Length - 1]);
				break;
			case "drag":
				Fingers (new[] { new Vector2 (n [0], n [1]) }, new[] { new Vector2 (n [2], n [3]) }, n [4]);
				break;
			case "pinch":
				Fingers (new[] { new Vector2 (cx - n [0] / 2, cy), new Vector2 (cx + n [0] / 2, cy) }, new[] { new Vector2 (cx - n [1] / 2, cy), new Vector2 (cx + n [1] / 2, cy) }, n [2]);
				break;
			case "scroll":
				Input.scroll = n [0];
				Frame ();
				Input.scroll = 0;
				break;
			case "tilt":
				Input.acceleration = new Vector3 (n [0], n [1], n [2]);
				break;
			case "back":
				Input.escape = true;
				Frame ();
				Input.escape = false;
				break;
			default:
				output.WriteLine ("unknown command " + words [0]);
				break;
			}
		}

		// X Y, or the centre of what the last frame drew under that name.
		static Vector2 At (string[] words)
		{
			if (float.TryParse (words [1], out float x))
				return new Vector2 (x, float.Parse (words [2]));
			Rect rect = drawn.Find (d => d.name == words [1]).rect;
			return new Vector2 (rect.x + rect.width / 2, rect.y + rect.height / 2);
		}

		// Touches that begin at from, move to to over the seconds, and end the frame after.
		static void Fingers (Vector2[] from, Vector2[] to, float seconds)
		{
			int steps = (int)Math.Round (seconds * 30);
			for (int f = 0; f <= steps + 1; f++) {
				Input.touches = new Touch [from.Length];
				for (int i = 0; i < from.Length; i++) {
					Vector2 now = Between (from [i], to [i], f, steps), before = Between (from [i], to [i], f - 1, steps);
					TouchPhase phase = f == 0 ? TouchPhase.Began : f > steps ? TouchPhase.Ended : (now - before).magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
					Input.touches [i] = new Touch { position = new Vector2 (now.x, Screen.height - now.y), deltaPosition = new Vector2 (now.x - before.x, before.y - now.y), phase = phase };
				}
				Frame ();
			}
			Input.touches = new Touch[0];
		}

		static Vector2 Between (Vector2 from, Vector2 to, int f, int steps)
		{
			float t = steps == 0 ? 1 : Math.Clamp (f, 0, steps) / (float)steps;
			return new Vector2 (from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
		}

		static void Frame ()
		{
			foreach (MonoBehaviour behaviour in Live ().Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live ())
				Call (behaviour, "Update");
			foreach (var invoke in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (invoke);
				if (invoke.target)
					Call (invoke.target, invoke.method);
			}
			// A coroutine started in this frame's Update that yields null or a zero wait is
			// resumed again later in this same frame, while Unity resumes it in the next frame.
			foreach (var routine in routines.Where (r => r.time <= Time.time).ToList ()) {
				routines.Remove (routine);
				if (routine.owner)
					Step (routine.owner, routine.routine);
			}
			foreach (MonoBehaviour behaviour in Live ())
				Call (behaviour, "LateUpdate");
			drawn.Clear ();
			foreach (MonoBehaviour behaviour in Live ())
				Call (behaviour, "OnGUI");
			foreach (var destroy in destroys.Where (d => d.time <= Time.time).ToList ()) {
				destroys.Remove (destroy);
				Destroy (destroy.target);
			}
			LoadPending ();
			Time.frameCount++;
		}

		// The enabled behaviours of active objects, each checked as it is reached.
		static IEnumerable<MonoBehaviour> Live ()
		{
			return objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ().ToList ()).Where (b => b.enabled && b.gameObject.activeSelf);
		}

		internal static void Call (MonoBehaviour target, string method)
		{
			target.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (target, null);
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Destroy (Object target)
		{
			// A destroyed component only becomes false and stays in its object's list, so
			// GetComponent can still return it. Unity removes the component from its object.
			target.destroyed = true;
			if (target is GameObject o) {
				objects.Remove (o);
				o.components.ForEach (c => c.destroyed = true);
			}
		}

		static void Clear ()
		{
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			destroys.Clear ();
		}

		// The old scene's objects go, with their pending invokes and coroutines.
		static void LoadPending ()
		{
			if (level < 0)
				return;
			var scene = scenes [level];
			level = -1;
			Clear ();
			scene.build ();
			Trace ("scene " + scene.name + " loaded");
		}
	}
}
