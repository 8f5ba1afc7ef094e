// Stand-in for Unity's built-in components and assets: Collider, Rigidbody, Physics, Camera, AudioSource, AudioClip, Texture, Texture2D, Font, Material, Renderer, TextMesh.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	// An axis-aligned box: centre at transform.position + center, size times the lossy scale; rotation ignored.
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center, size = Vector3.one;
		internal Vector3 Center => transform.position + center;
		internal Vector3 Half { get { var s = Vector3.Scale (size, transform.lossyScale) / 2; return new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = default;
			bool any = false;
			foreach (var c in EngineHost.Colliders ()) {
				Vector3 m = c.Center, h = c.Half;
				float t = Slab (ray.origin, ray.direction, m - h, m + h, distance);
				if (t >= 0 && t <= distance) {
					distance = t;
					hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint (t) };
					any = true;
				}
			}
			return any;
		}
		// Distance along d at which o + d*t enters the box (negative when o starts inside), or +infinity when t in [.., len] misses it.
		internal static float Slab (Vector3 o, Vector3 d, Vector3 min, Vector3 max, float len)
		{
			float near = float.NegativeInfinity, far = len;
			for (int i = 0; i < 3; i++) {
				if (MathF.Abs (d [i]) < 1e-12f) {
					if (o [i] < min [i] || o [i] > max [i])
						return float.PositiveInfinity;
					continue;
				}
				float u = (min [i] - o [i]) / d [i], v = (max [i] - o [i]) / d [i];
				near = MathF.Max (near, MathF.Min (u, v));
				far = MathF.Min (far, MathF.Max (u, v));
			}
			return near <= far && far >= 0 ? near : float.PositiveInfinity;
		}
	}

	// A perspective camera on its transform; screen points in pixels, origin bottom left, z the distance along the view.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// Unity gives null when no enabled camera is tagged MainCamera, but this falls back to the
		/// first camera in the scene, even an untagged or disabled one.
		/// </summary>
		public static Camera main => EngineHost.MainCamera ();
		float TanHalf => MathF.Tan (fieldOfView * Mathf.Deg2Rad / 2);
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			var l = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float k = TanHalf * (l.z == 0 ? 1e-6f : l.z);
			return new Vector3 ((l.x / (k * aspect) + 1) * Screen.width / 2, (l.y / k + 1) * Screen.height / 2, l.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float k = TanHalf * position.z;
			var l = new Vector3 ((position.x * 2 / Screen.width - 1) * k * aspect, (position.y * 2 / Screen.height - 1) * k, position.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay (Vector3 position)
		{
			position.z = nearClipPlane;
			var o = ScreenToWorldPoint (position);
			return new Ray (o, o - transform.position);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	// Plays in unscaled time: isPlaying turns false once the clip's length has passed, unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop, playOnAwake;
		[NonSerialized] double started = double.NaN;
		public bool isPlaying => !double.IsNaN (started) && clip && Runs && (loop || EngineHost.real - started < clip.length);
		public void Play () => started = clip ? EngineHost.real : double.NaN;
		public void Stop () => started = double.NaN;
		internal override void OnWake ()
		{
			if (playOnAwake && enabled)
				Play ();
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] png;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Unity encodes the texture's pixels, but this returns the bytes the texture was loaded
		/// from, or else an all-black PNG of its size.
		/// </summary>
		public byte[] EncodeToPNG () => png ?? Png (width, height);
		// Size from the PNG's IHDR chunk.
		internal static Texture2D FromPng (byte[] data)
		{
			var t = new Texture2D (0, 0) { png = data };
			if (data != null && data.Length >= 24 && data [1] == 'P' && data [2] == 'N' && data [3] == 'G') {
				t.width = BinaryPrimitives.ReadInt32BigEndian (data.AsSpan (16));
				t.height = BinaryPrimitives.ReadInt32BigEndian (data.AsSpan (20));
			}
			return t;
		}
		// A black RGB image of that size.
		internal static byte[] Png (int w, int h)
		{
			w = Math.Max (w, 1);
			h = Math.Max (h, 1);
			var z = new MemoryStream ();
			using (var zs = new ZLibStream (z, CompressionLevel.Optimal))
				zs.Write (new byte [(w * 3 + 1) * h]);
			var hdr = new byte [13];
			BinaryPrimitives.WriteInt32BigEndian (hdr, w);
			BinaryPrimitives.WriteInt32BigEndian (hdr.AsSpan (4), h);
			hdr [8] = 8;
			hdr [9] = 2;
			var o = new MemoryStream ();
			o.Write (new byte [] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk (o, "IHDR", hdr);
			Chunk (o, "IDAT", z.ToArray ());
			Chunk (o, "IEND", new byte [0]);
			return o.ToArray ();
		}
		static void Chunk (Stream o, string type, byte[] data)
		{
			var b = new byte [data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian (b, data.Length);
			Encoding.ASCII.GetBytes (type, 0, 4, b, 4);
			data.CopyTo (b, 8);
			uint c = ~0u;
			for (int i = 4; i < b.Length - 4; i++) {
				c ^= b [i];
				for (int k = 0; k < 8; k++)
					c = (c >> 1) ^ (0xEDB88320u & (0u - (c & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian (b.AsSpan (b.Length - 4), ~c);
			o.Write (b);
		}
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material () { }
		public Material (Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		Material mat;
		/// <summary>
		/// In Unity this gives a per-renderer copy of the assigned material, but this stub has no
		/// assigned material and makes a new white one on first read.
		/// </summary>
		public Material material { get => mat ??= new Material (); set => mat = value; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
