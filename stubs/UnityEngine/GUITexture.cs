// Stand-in for Unity's screen-space GUI elements GUITexture and GUIText, placed from transform.position in screen fractions.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// Screen pixels, origin bottom left, as touches are.
		public Rect GetScreenRect ()
		{
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest (Vector3 screenPosition)
		{
			var r = GetScreenRect();
			return screenPosition.x >= r.x && screenPosition.x < r.x + r.width && screenPosition.y >= r.y && screenPosition.y < r.y + r.height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		Material _material;
		public Material material {
			get { return _material ??= new Material(); }
			set { _material = value; }
		}
		public Color color {
			get { return material.color; }
			set { material.color = value; }
		}
	}
}
