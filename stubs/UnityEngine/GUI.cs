// Stand-in for the engine's immediate GUI, screen and input. Each frame's labels, buttons and
// textures are kept for the console screen; a pending click is taken by the first button drawn
// under it. Styles and textures are blank placeholders that carry a name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public float fixedWidth;

		public GUIStyle(string name)
		{
			this.name = name;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle("label");
		public GUIStyle verticalSlider = new GUIStyle("verticalslider");
		public GUIStyle[] customStyles;

		public GUISkin(string name, params string[] styles)
		{
			this.name = name;
			customStyles = System.Array.ConvertAll(styles, s => new GUIStyle(s));
		}
	}

	public class Drawn
	{
		public string kind, text, name;
		public Rect rect;

		public override string ToString()
		{
			return kind + " " + name + (text == null ? "" : " \"" + text.Replace("\n", "\\n") + "\"") + " " + rect;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static Color color = new Color(1, 1, 1, 1);
		internal static List<Drawn> drawn = new List<Drawn>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = "label", rect = position, text = text, name = style.name });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image)
				drawn.Add(new Drawn { kind = "texture", rect = position, name = image.name });
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = "button", rect = position, name = style.name });
			if (Input.click == null || !position.Contains(Input.click.Value.x, Input.click.Value.y))
				return false;
			Input.click = null;
			return true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub; in Unity, Screen.width and Screen.height give the
		/// current size of the window or display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode
	{
		Space, Escape, LeftShift, B, I, M, N, P, Q, U, Y
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static Vector3? click;
		internal static float mouseX, mouseY;

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key) || down.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			// Any other axis name gives 0 in this stub, while Unity throws an ArgumentException
			// for an axis that is not set up.
			return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
		}
	}
}
