// Stand-in for Unity's GUI input from the device: the host's clicks and typing, and the draws of the last OnGUI pass.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// GUI coordinates, origin top left; taken by the next OnGUI pass.
		public static void Click (float x, float y) { GUI.click = new Vector2(x, y); }
		// Typed into the TextField that last took a click, at the next OnGUI pass.
		public static void Type (string text) { GUI.typed += text; }
		public static IReadOnlyList<GuiDraw> Draws { get { return GUI.lastDraws; } }
	}

	public sealed class GuiDraw
	{
		public string Kind, Text, Texture, Owner;
		public Rect Rect;
		public float Value;
		public int Depth;
		public bool Enabled;

		static string F (float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		public override string ToString ()
		{
			var s = Kind + " (" + F(Rect.x) + "," + F(Rect.y) + " " + F(Rect.width) + "x" + F(Rect.height) + ")";
			if (Text != null) s += " \"" + Text.Replace("\n", "\\n") + "\"";
			if (Texture != null) s += " [" + Texture + "]";
			if (Kind == "Scrollbar") s += " value " + F(Value);
			return s + " depth " + Depth + " by " + Owner + (Enabled ? "" : " (disabled)");
		}
	}
}
