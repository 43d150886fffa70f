// Stand-in for Unity's immediate-mode GUI, textures and resources: nothing is drawn; what a frame
// would draw is kept for the `gui` command, and a button is pressed by a touch that begins in it.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			PlayerLoop.drawn.Add ((image ? image.name : "nothing", position));
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			DrawTexture (position, style.normal.background);
			return Input.touches.Any (t => t.phase == TouchPhase.Began && position.Contains (new Vector2 (t.position.x, Screen.height - t.position.y)));
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			PlayerLoop.drawn.Add ((text, position));
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState ();
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public static class Screen
	{
		public const int width = 1280, height = 720;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
	}

	public static class Resources
	{
		// Resources/NAME.png beside the program; its size is read from the PNG header.
		public static Object Load (string path, Type systemTypeInstance = null)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists (file))
				return null;
			byte[] png = File.ReadAllBytes (file);
			return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (16)), height = BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (20)) };
		}
	}
}
