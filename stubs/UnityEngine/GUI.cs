// Stand-in for Unity's immediate-mode GUI (not available here): nothing is drawn; each frame's
// Labels, Buttons and Boxes are kept as text lines (a texture by its name) for the host to read,
// and a Button returns true once when the host clicked its content.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { fontSize = 12 };
		public GUIStyle button = new GUIStyle { fontSize = 20 };
		public GUIStyle label = new GUIStyle { fontSize = 20 };
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// What OnGUI drew in the last frame, one "Kind: content" line each.
		public static List<string> shown = new List<string>();
		internal static List<string> drawing = new List<string>();
		internal static string clicked;

		// The host clicks the button showing this text or texture name.
		public static void Click (string content) { clicked = content; }

		public static void Label (Rect position, string text) { drawing.Add("Label: " + text); }
		public static void Label (Rect position, Texture image) { Label(position, Name(image)); }
		public static void Box (Rect position, string text) { drawing.Add("Box: " + text); }
		public static void Box (Rect position, string text, GUIStyle style) { Box(position, text); }
		public static bool Button (Rect position, Texture image) { return Button(position, Name(image)); }

		public static bool Button (Rect position, string text)
		{
			drawing.Add("Button: " + text);
			if (clicked != text) return false;
			clicked = null;
			return true;
		}

		static string Name (Texture image) { return image ? image.name : ""; }
	}
}
