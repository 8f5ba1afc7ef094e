// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, Event, ScaleMode): draws are recorded, clicks and typing come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public sealed class Event
	{
		public static Event current { get; } = new Event();
		/// <summary>
		/// Use only drops the pending click in this stub, while Unity marks the current event as
		/// used so that later controls ignore it.
		/// </summary>
		public void Use () { GUI.click = null; }
	}

	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true;
		public static Color color = Color.white;
		static GUISkin _skin, defaultSkin;
		public static GUISkin skin {
			get { return _skin != null ? _skin : defaultSkin ??= new GUISkin { name = "Default" }; }
			set { _skin = value; }
		}

		internal static Vector2? click;
		internal static string typed;
		internal static List<GuiDraw> lastDraws = new List<GuiDraw>();
		static List<GuiDraw> draws = new List<GuiDraw>();
		static readonly Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
		static MonoBehaviour owner, focusOwner;
		static int fieldIndex, focusIndex;
		internal static float layoutY;

		internal static void ResetState ()
		{
			depth = 0; matrix = Matrix4x4.identity; enabled = true; color = Color.white; _skin = null; defaultSkin = null;
			click = null; typed = null; focusOwner = null; depths.Clear();
			draws = new List<GuiDraw>(); lastDraws = new List<GuiDraw>();
		}

		internal static void RunFrame (List<MonoBehaviour> withOnGui)
		{
			draws = new List<GuiDraw>();
			// OrderBy is stable, so equal depths keep the given order.
			foreach (var b in withOnGui.OrderBy(b => depths.TryGetValue(b, out var d) ? d : 0).ToList()) {
				owner = b; fieldIndex = 0; layoutY = 0;
				matrix = Matrix4x4.identity; enabled = true; color = Color.white; depth = 0;
				b.CallMessage("OnGUI");
				depths[b] = depth;
			}
			owner = null; click = null; typed = null;
			lastDraws = draws;
		}

		// The rect after the matrix, as axis-aligned bounds.
		static Rect Map (Rect r)
		{
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (var p in new[] { new Vector3(r.x, r.y, 0), new Vector3(r.x + r.width, r.y, 0), new Vector3(r.x, r.y + r.height, 0), new Vector3(r.x + r.width, r.y + r.height, 0) }) {
				var q = matrix.MultiplyPoint3x4(p);
				x0 = Math.Min(x0, q.x); y0 = Math.Min(y0, q.y); x1 = Math.Max(x1, q.x); y1 = Math.Max(y1, q.y);
			}
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		// Records a draw; for a control that takes clicks, true when it takes the pending click.
		static bool Add (string kind, Rect r, string text, Texture tex, float value, bool clickable, out Rect screen)
		{
			screen = Map(r);
			draws.Add(new GuiDraw { Kind = kind, Rect = screen, Text = text, Texture = tex != null ? tex.name : null, Value = value,
				Depth = depth, Owner = owner != null ? owner.GetType().Name : null, Enabled = enabled });
			if (!clickable || !enabled || click == null) return false;
			var c = click.Value;
			if (c.x < screen.x || c.y < screen.y || c.x > screen.x + screen.width || c.y > screen.y + screen.height) return false;
			click = null;
			focusOwner = null;
			return true;
		}

		/// <summary>
		/// alphaBlend is ignored here; in Unity it chooses whether the texture is alpha blended.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
		{
			if (image == null) return;
			if (scaleMode == ScaleMode.ScaleToFit) {
				float aspect = imageAspect != 0 ? imageAspect : image.height > 0 ? (float)image.width / image.height : 1;
				float w = Math.Min(position.width, position.height * aspect), h = w / aspect;
				position = new Rect(position.x + (position.width - w) / 2, position.y + (position.height - h) / 2, w, h);
			}
			Add("Texture", position, null, image, 0, false, out _);
		}

		static bool DoButton (Rect r, string text, Texture image) { return Add("Button", r, text, image, 0, true, out _); }
		public static bool Button (Rect position, string text) { return DoButton(position, text, null); }
		/// <summary>
		/// The style arguments of these Button, Label and Box overloads are ignored in this stub,
		/// while Unity draws the control with the given style.
		/// </summary>
		public static bool Button (Rect position, string text, GUIStyle style) { return DoButton(position, text, null); }
		public static bool Button (Rect position, Texture image) { return DoButton(position, null, image); }
		public static bool Button (Rect position, Texture image, GUIStyle style) { return DoButton(position, null, image); }
		public static bool Button (Rect position, GUIContent content) { return DoButton(position, content.text, content.image); }
		public static bool Button (Rect position, GUIContent content, GUIStyle style) { return DoButton(position, content.text, content.image); }

		public static void Label (Rect position, string text) { Add("Label", position, text, null, 0, false, out _); }
		public static void Label (Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box (Rect position, string text) { Add("Box", position, text, null, 0, false, out _); }
		public static void Box (Rect position, string text, GUIStyle style) { Box(position, text); }

		public static string TextField (Rect position, string text, int maxLength) { return DoTextField(position, text, maxLength); }

		internal static string DoTextField (Rect position, string text, int maxLength)
		{
			int index = fieldIndex++;
			bool mine = enabled && focusOwner == owner && focusIndex == index && owner != null;
			int at = draws.Count;
			if (Add("TextField", position, text, null, 0, true, out _)) {
				focusOwner = owner; focusIndex = index; mine = true;
			}
			if (mine && !string.IsNullOrEmpty(typed)) {
				text += typed;
				if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
				typed = null;
				draws[at].Text = text;
			}
			return text;
		}

		public static float HorizontalScrollbar (Rect position, float value, float size, float leftValue, float rightValue)
		{
			var c = click;
			int at = draws.Count;
			if (Add("Scrollbar", position, null, null, value, true, out var s)) {
				float f = s.width > 0 ? (c.Value.x - s.x) / s.width : 0;
				// Only a click sets the value here, from where it lands on the track; Unity also
				// lets the thumb be dragged.
				value = Math.Clamp(leftValue + f * (rightValue - size - leftValue), Math.Min(leftValue, rightValue - size), Math.Max(leftValue, rightValue - size));
				draws[at].Value = value;
			}
			return value;
		}
	}

	public static class GUILayout
	{
		public static string TextField (string text, GUIStyle style)
		{
			var p = style != null ? style.padding : new RectOffset();
			float size = style != null && style.fontSize > 0 ? style.fontSize : 13;
			float h = size * 1.2f + p.top + p.bottom;
			// Unlike Unity's layout, fields here stack down from x 0 and width is guessed from
			// character count, not measured.
			var r = new Rect(0, GUI.layoutY, (text ?? "").Length * size * 0.6f + p.left + p.right, h);
			GUI.layoutY += h;
			return GUI.DoTextField(r, text, -1);
		}
	}
}
