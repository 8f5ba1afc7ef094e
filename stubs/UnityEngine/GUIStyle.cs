// Stand-in for Unity's GUI styling: GUIStyle, GUIStyleState, RectOffset, GUISkin, GUIContent, TextAnchor.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
		public GUIStyleState () { }
		public GUIStyleState (GUIStyleState o) { background = o.background; textColor = o.textColor; }
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset () { }
		public RectOffset (int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		/// <summary>
		/// Only three of the eight state sets of Unity's GUIStyle are kept.
		/// </summary>
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;

		public GUIStyle () { }
		public GUIStyle (GUIStyle o)
		{
			name = o.name; normal = new GUIStyleState(o.normal); hover = new GUIStyleState(o.hover); onHover = new GUIStyleState(o.onHover);
			padding = new RectOffset(o.padding.left, o.padding.right, o.padding.top, o.padding.bottom);
			font = o.font; fontSize = o.fontSize; alignment = o.alignment;
		}

		// As in Unity: a style name stands for that style of the current skin.
		public static implicit operator GUIStyle (string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = Make("box", 6), button = Make("button", 6), label = Make("label", 3), textField = Make("textfield", 3),
			textArea = Make("textarea", 3), horizontalScrollbar = Make("horizontalscrollbar", 0);

		static GUIStyle Make (string name, int pad)
		{
			return new GUIStyle { name = name, padding = new RectOffset(pad, pad, pad / 2, pad / 2), normal = { textColor = Color.white } };
		}

		public GUIStyle GetStyle (string styleName)
		{
			// Only these six styles are searched; Unity's GetStyle also looks through the skin's
			// customStyles.
			foreach (var s in new[] { box, button, label, textField, textArea, horizontalScrollbar })
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return new GUIStyle { name = styleName };
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent (string text) { this.text = text; }
		public GUIContent (Texture image) { this.image = image; }
	}
}
