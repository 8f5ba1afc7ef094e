// Stand-in for Unity's player loop and device: the host API (EngineHost), Time, Screen, Input, Application, PlayerPrefs, SystemInfo, Resources, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static Action<string> Output = Console.WriteLine;
		internal const float FrameStep = 1f / 30;
		internal static readonly List<GameObject> objects = new ();
		internal static readonly List<Component> comps = new (), sleeping = new ();
		internal static readonly List<Coroutine> coroutines = new ();
		static readonly List<Object> doomed = new ();
		static readonly Dictionary<string, Action> scenes = new ();
		static readonly HashSet<(int, int)> touching = new ();
		internal static long frame;
		internal static double time, real;
		internal static float dt = FrameStep, timeScale = 1;
		internal static string pendingLoad, level;
		internal static Touch[] touches = new Touch[0];
		internal static Vector3 tilt;
		internal static bool reachable = true;
		internal static int screenW, screenH;
		static int building;
		static bool waking, rewake;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static string dataPath;

		static EngineHost () => ReadSettings ();
		static void ReadSettings ()
		{
			var d = Environment.GetEnvironmentVariable ("GAME_DATA");
			dataPath = string.IsNullOrEmpty (d) ? Path.Combine (Path.GetTempPath (), "game-data") : d;
			var s = (Environment.GetEnvironmentVariable ("GAME_SCREEN") ?? "").Split ('x', 'X');
			if (s.Length != 2 || !int.TryParse (s [0], out screenW) || !int.TryParse (s [1], out screenH))
				(screenW, screenH) = (960, 640);
		}
		public static string DataPath { get { Directory.CreateDirectory (dataPath); return dataPath; } }

		public static void Reset ()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (var g in objects) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear (); comps.Clear (); sleeping.Clear (); coroutines.Clear (); doomed.Clear (); touching.Clear ();
			frame = 0; time = real = 0; timeScale = 1; dt = FrameStep; building = 0;
			pendingLoad = level = null;
			touches = new Touch[0]; tilt = Vector3.zero; reachable = true;
			ReadSettings ();
			PlayerPrefs.data = PlayerPrefs.Load ();
			GUI.ResetState ();
		}
		public static void RegisterScene (string name, Action build) => scenes [name] = build;
		public static void LoadScene (string name) { Application.LoadLevel (name); FinishLoad (); }
		public static void Step (int frames = 1) { for (int i = 0; i < frames; i++) Frame (); }
		public static void SetTouches (params Touch[] touches) => EngineHost.touches = touches ?? new Touch[0];
		public static void SetTilt (Vector3 acceleration) => tilt = acceleration;
		public static void SetNetwork (bool reachable) => EngineHost.reachable = reachable;
		public static void SetScreen (int width, int height) => (screenW, screenH) = (width, height);
		public static IEnumerable<GameObject> Objects () => objects.Where (g => !g.destroyed && !g.IsPrefab).ToList ();
		public static GameObject FindAny (string name) => Objects ().FirstOrDefault (g => g.name == name);
		public static IEnumerable<MonoBehaviour> Behaviours () => comps.OfType<MonoBehaviour> ().Where (b => !b.destroyed && !b.gameObject.IsPrefab).ToList ();
		public static IEnumerable<AudioSource> Playing () => comps.OfType<AudioSource> ().Where (a => a.isPlaying).ToList ();
		public static string Prefs () => string.Join ("\n", PlayerPrefs.D.OrderBy (p => p.Key, StringComparer.Ordinal).Select (p => p.Key + "=" + PlayerPrefs.Fmt (p.Value)));
		public static GameObject CreatePrefab (string name) => new GameObject (name) { prefab = true };

		static void Frame ()
		{
			frame++;
			// Real time, like game time, moves by a fixed 1/30 s each simulated frame, so
			// Time.realtimeSinceStartup follows the frame count and not the wall clock as it does
			// in Unity.
			real += FrameStep;
			dt = FrameStep * timeScale;
			time += dt;
			foreach (var c in comps.ToArray ())
				if (c is MonoBehaviour b && b.awoken && !b.started && b.Runs) {
					b.started = true;
					b.CallMessage ("Start");
				}
			Send ("Update");
			RunCoroutines ();
			// Unity moves bodies and sends trigger messages in fixed steps before Update, but here
			// that happens once per frame, after Update and the coroutines, with the same dt.
			StepBodies ();
			Send ("LateUpdate");
			GUI.RunFrame (comps.OfType<MonoBehaviour> ().Where (b => b.started && b.Runs && b.HasMessage ("OnGUI")).ToList ());
			if (doomed.Count > 0) {
				for (int i = 0; i < doomed.Count; i++)
					Kill (doomed [i]);
				doomed.Clear ();
				Prune ();
			}
			if (pendingLoad != null)
				FinishLoad ();
		}
		static void Send (string message)
		{
			foreach (var c in comps.ToArray ())
				if (c is MonoBehaviour b && b.started && b.Runs && b.HasMessage (message))
					b.CallMessage (message);
		}
		static void Prune ()
		{
			objects.RemoveAll (g => g.destroyed);
			comps.RemoveAll (c => c.destroyed);
			sleeping.RemoveAll (c => c.destroyed);
		}
		static void FinishLoad ()
		{
			var name = pendingLoad;
			foreach (var g in objects.ToArray ())
				if (!g.destroyed && g.transform.parent is null && !g.keep)
					Kill (g);
			Prune ();
			pendingLoad = null;
			if (!scenes.TryGetValue (name, out var build)) {
				Debug.LogError ("Level '" + name + "' couldn't be loaded because it is not registered.");
				return;
			}
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			level = name;
			Wake ();
		}

		// Awake for every component of active scene objects that has not had it, in creation order.
		internal static void Wake ()
		{
			if (building > 0)
				return;
			if (rewake = waking)
				return;
			waking = true;
			try {
				do {
					rewake = false;
					for (int i = 0; i < sleeping.Count; i++) {
						var c = sleeping [i];
						if (c.destroyed || !c.gameObject.IsPrefab && c.gameObject.activeInHierarchy) {
							sleeping.RemoveAt (i--);
							if (c.awoken = !c.destroyed)
								c.OnWake ();
						}
					}
				} while (rewake);
			} finally {
				waking = false;
			}
		}

		internal static Component Add (GameObject g, Type t)
		{
			if (t == null || !typeof (Component).IsAssignableFrom (t) || t == typeof (Transform))
				return null;
			var c = (Component)Activator.CreateInstance (t, true);
			// Fill null public fields as Unity's deserializer would.
			foreach (var f in t.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				var ft = f.FieldType;
				if (f.GetValue (c) != null || f.IsInitOnly || typeof (Object).IsAssignableFrom (ft) || typeof (Delegate).IsAssignableFrom (ft)
					|| (ft.Attributes & TypeAttributes.Serializable) == 0 || ft.IsAbstract || ft.IsInterface || ft.IsValueType)
					continue;
				f.SetValue (c, ft == typeof (string) ? "" : ft.IsArray ? Array.CreateInstance (ft.GetElementType (), 0)
					: ft.GetConstructor (System.Type.EmptyTypes) != null ? Activator.CreateInstance (ft) : null);
			}
			g.Attach (c);
			Wake ();
			return c;
		}

		static readonly Dictionary<string, Type> types = new ();
		internal static Type TypeOf (string name)
		{
			if (!types.TryGetValue (name, out var t)) {
				t = AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic).SelectMany (a => a.GetExportedTypes ())
					.FirstOrDefault (x => x.Name == name && typeof (Component).IsAssignableFrom (x));
				if (t != null)
					types [name] = t;
			}
			return t;
		}

		static readonly Dictionary<Type, Dictionary<string, (MethodInfo, int)[]>> methods = new ();
		// The instance method of that name taking argc arguments (else none; argc -1: any), from the type or its bases.
		internal static MethodInfo FindMethod (Component c, string name, int argc)
		{
			var t = c.GetType ();
			var d = c.msgs ??= methods.TryGetValue (t, out var x) ? x : methods [t] = new ();
			if (!d.TryGetValue (name, out var ms)) {
				var l = new List<(MethodInfo, int)> ();
				for (var b = t; b != null && b != typeof (MonoBehaviour); b = b.BaseType)
					l.AddRange (b.GetMethods (All).Where (m => m.Name == name && !m.IsGenericMethod).Select (m => (m, m.GetParameters ().Length)));
				d [name] = ms = l.ToArray ();
			}
			MethodInfo none = null;
			foreach (var (m, n) in ms)
				if (argc < 0 || n == argc)
					return m;
				else if (n == 0)
					none ??= m;
			return none;
		}

		internal static void LogException (Exception e)
		{
			MethodBase m = e.TargetSite;
			var t = m?.DeclaringType;
			var n = m?.Name;
			if (t != null && t.Name.StartsWith ("<") && t.DeclaringType != null) {
				n = t.Name.Substring (1, t.Name.IndexOf ('>') - 1);
				t = t.DeclaringType;
			}
			Output ("Exception: " + e.GetType ().FullName + ": " + e.Message + " at " + t?.Name + "." + n);
		}

		internal static void Destroy (Object o)
		{
			if (o && !o.dying) {
				o.dying = true;
				doomed.Add (o);
			}
		}
		static void Kill (Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g) {
				foreach (var ch in g.transform.children.ToArray ())
					Kill (ch.gameObject);
				g.transform.parent?.children.Remove (g.transform);
				g.components.ForEach (c => c.destroyed = true);
			} else if (o is Component c) {
				if (c is Transform)
					return;
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		// Instantiate: copies the object tree and every field of its components, pointing references inside the tree at the copies.
		internal static T Clone<T> (T original, Vector3 position, Quaternion rotation, bool place) where T : Object
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
				throw new ArgumentException ("Instantiate needs a GameObject or a Component");
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			var pairs = new List<(GameObject, GameObject)> ();
			GameObject Make (GameObject s, Transform parent)
			{
				var g = new GameObject (s.name) { tag = s.tag, act = s.act };
				Transform a = s.transform, b = g.transform;
				map [s] = g;
				map [a] = b;
				b.SetParent (parent, false);
				(b.localPosition, b.localRotation, b.localScale) = (a.localPosition, a.localRotation, a.localScale);
				pairs.Add ((s, g));
				foreach (var ch in a.children)
					Make (ch.gameObject, b);
				return g;
			}
			building++;
			try {
				var root = Make (src, null);
				root.name += "(Clone)";
				foreach (var (s, g) in pairs)
					foreach (var c in s.components)
						if (!(c is Transform)) {
							var n = (Component)Activator.CreateInstance (c.GetType (), true);
							map [c] = n;
							g.Attach (n);
						}
				foreach (var (s, g) in pairs)
					foreach (var c in s.components)
						if (!(c is Transform))
							for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
								foreach (var f in t.GetFields (All))
									if (!f.IsNotSerialized)
										f.SetValue (map [c], CopyValue (f.GetValue (c), map));
				if (place) {
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
			} finally {
				building--;
			}
			Wake ();
			return (T)map [original];
		}
		static object CopyValue (object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v.GetType ().IsValueType)
				return v;
			if (map.TryGetValue (v, out var m))
				return m;
			if (v is Material mat)
				return map [v] = new Material (mat);
			if (v is Object)
				return v;
			var t = v.GetType ();
			if (v is Array a) {
				var b = (Array)a.Clone ();
				map [v] = b;
				if (a.Rank == 1 && !t.GetElementType ().IsValueType)
					for (int i = 0; i < a.Length; i++)
						b.SetValue (CopyValue (a.GetValue (i), map), i);
				return b;
			}
			if ((t.Attributes & TypeAttributes.Serializable) == 0)
				return v;
			var o = RuntimeHelpers.GetUninitializedObject (t);
			map [v] = o;
			for (var b = t; b != null; b = b.BaseType)
				foreach (var f in b.GetFields (All))
					f.SetValue (o, CopyValue (f.GetValue (v), map));
			return o;
		}

		internal static Coroutine StartCo (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push (routine);
			if (Advance (c))
				coroutines.Add (c);
			return c;
		}
		// Runs the coroutine to its next wait; false once it has ended. A nested IEnumerator runs to its end first.
		static bool Advance (Coroutine c)
		{
			while (c.stack.Count > 0) {
				var top = c.stack.Peek ();
				try {
					if (!top.MoveNext ()) {
						c.stack.Pop ();
						continue;
					}
				} catch (Exception e) {
					LogException (e);
					break;
				}
				if (top.Current is IEnumerator n) {
					c.stack.Push (n);
					continue;
				}
				c.wait = top.Current;
				c.frame = frame;
				if (c.wait is WaitForSeconds w)
					c.until = time + w.seconds;
				return true;
			}
			c.stack.Clear ();
			c.done = true;
			return false;
		}
		static void RunCoroutines ()
		{
			int n = coroutines.Count;
			for (int i = 0; i < n; i++) {
				var c = coroutines [i];
				if (c.done)
					continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (frame > c.frame && c.wait switch {
					WaitForSeconds => time >= c.until,
					WWW w => w.isDone,
					Coroutine o => o.done,
					_ => true
				})
					Advance (c);
			}
			coroutines.RemoveAll (c => c.done);
		}

		internal static List<Collider> Colliders () => comps.OfType<Collider> ().Where (c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.IsPrefab).ToList ();
		// Moves the rigidbodies and sends OnTriggerEnter to both objects of each pair that begins to touch (swept, so fast bodies do not skip thin colliders).
		internal static void StepBodies ()
		{
			// Unlike in Unity, bodies never push each other apart, and since there is no trigger
			// flag, OnTriggerEnter goes to any overlapping box pair in which the first object has
			// a Rigidbody. Unity sends it only when one of the colliders is a trigger and
			// otherwise resolves the contact.
			var moved = new Dictionary<GameObject, Vector3> ();
			foreach (var rb in comps.OfType<Rigidbody> ().ToList ())
				if (!rb.destroyed && rb.gameObject.activeInHierarchy && !rb.gameObject.IsPrefab) {
					if (rb.useGravity)
						rb.velocity += Physics.gravity * dt;
					moved [rb.gameObject] = rb.velocity * dt;
					rb.transform.position += rb.velocity * dt;
				}
			var cols = Colliders ();
			var now = new HashSet<(int, int)> ();
			var hits = new List<(float t, Collider a, Collider b)> ();
			foreach (var a in cols) {
				if (!a.gameObject.rigidbody)
					continue;
				moved.TryGetValue (a.gameObject, out var d);
				Vector3 ah = a.Half, ac = a.Center;
				foreach (var b in cols) {
					if (b.gameObject == a.gameObject || (b.id < a.id && b.gameObject.rigidbody))
						continue;
					Vector3 bh = b.Half, bc = b.Center, e = ah + bh;
					bool end = Mathf.Abs (ac.x - bc.x) <= e.x && Mathf.Abs (ac.y - bc.y) <= e.y && Mathf.Abs (ac.z - bc.z) <= e.z;
					float t = Physics.Slab (ac - d, d, bc - e, bc + e, 1);
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					if (end)
						now.Add (key);
					if ((end || t <= 1) && !touching.Contains (key))
						hits.Add ((t <= 1 ? Mathf.Max (t, 0) : 1, a, b));
				}
			}
			touching.Clear ();
			touching.UnionWith (now);
			foreach (var (_, a, b) in hits.OrderBy (h => h.t))
				if (!a.gameObject.dying && !b.gameObject.dying && !a.dying && !b.dying) {
					a.gameObject.SendMessage ("OnTriggerEnter", b);
					b.gameObject.SendMessage ("OnTriggerEnter", a);
				}
		}

		internal static Camera MainCamera ()
		{
			Camera first = null;
			foreach (var c in comps)
				if (c is Camera cam && !cam.destroyed && !cam.gameObject.IsPrefab) {
					if (cam.Runs && cam.CompareTag ("MainCamera"))
						return cam;
					first ??= cam;
				}
			return first;
		}
	}

	public static class Time
	{
		public static float deltaTime => EngineHost.dt;
		public static float timeScale { get => EngineHost.timeScale; set => EngineHost.timeScale = value; }
		public static float time => (float)EngineHost.time;
		public static float realtimeSinceStartup => (float)EngineHost.real;
	}

	public static class Screen
	{
		public static int width => EngineHost.screenW;
		public static int height => EngineHost.screenH;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount => EngineHost.touches.Length;
		public static Touch GetTouch (int index) => EngineHost.touches [index];
		public static Vector3 acceleration => EngineHost.tilt;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static void LoadLevel (string name) => EngineHost.pendingLoad = name;
		public static bool isLoadingLevel => EngineHost.pendingLoad != null;
		public static string loadedLevelName => EngineHost.level;
		/// <summary>
		/// This only prints the address through Output, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL (string url) => EngineHost.Output ("OpenURL: " + url);
		public static NetworkReachability internetReachability => EngineHost.reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static string persistentDataPath => EngineHost.DataPath;
		/// <summary>
		/// This writes an all-black PNG of the screen's size rather than the rendered frame as
		/// Unity does.
		/// </summary>
		public static void CaptureScreenshot (string filename) => File.WriteAllBytes (Path.Combine (persistentDataPath, filename), Texture2D.Png (Screen.width, Screen.height));
	}

	// Kept as "i key=value" and "f key=value" lines in the data folder.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> data;
		internal static Dictionary<string, object> D => data ??= Load ();
		static string FilePath => Path.Combine (EngineHost.DataPath, "playerprefs.txt");
		internal static string Fmt (object v) => v is float f ? f.ToString ("R", CultureInfo.InvariantCulture) : v.ToString ();
		internal static Dictionary<string, object> Load ()
		{
			var d = new Dictionary<string, object> ();
			if (File.Exists (FilePath))
				foreach (var l in File.ReadAllLines (FilePath)) {
					int i = l.LastIndexOf ('=');
					if (i < 2)
						continue;
					string k = l.Substring (2, i - 2), v = l.Substring (i + 1);
					d [k] = l [0] == 'i' ? (object) int.Parse (v, CultureInfo.InvariantCulture) : float.Parse (v, CultureInfo.InvariantCulture);
				}
			return d;
		}
		public static int GetInt (string key, int defaultValue = 0) => D.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => D.TryGetValue (key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt (string key, int value) => D [key] = value;
		public static void SetFloat (string key, float value) => D [key] = value;
		/// <summary>
		/// Changes reach the file only through Save, and Reset reloads the file and drops the rest,
		/// whereas Unity also writes them when the application quits.
		/// </summary>
		public static void Save () => File.WriteAllLines (FilePath, D.Select (p => (p.Value is int ? "i " : "f ") + p.Key + "=" + Fmt (p.Value)));
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// The id is random, made once and kept in the data folder, so it lasts only as
				// long as that folder, while Unity reads it from the device.
				var f = Path.Combine (EngineHost.DataPath, "deviceid.txt");
				if (!File.Exists (f))
					File.WriteAllText (f, Guid.NewGuid ().ToString ("N"));
				return File.ReadAllText (f).Trim ();
			}
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new ();
		// A file of that base name in Resources/ beside the program: .png gives a Texture2D, a font file a Font.
		public static Object Load (string path)
		{
			if (cache.TryGetValue (path, out var o) && o)
				return o;
			foreach (var ext in new [] { ".png", ".ttf", ".otf", ".fnt" }) {
				var f = Path.Combine (AppContext.BaseDirectory, "Resources", path + ext);
				if (!File.Exists (f))
					continue;
				o = ext == ".png" ? Texture2D.FromPng (File.ReadAllBytes (f)) : new Font ();
				o.name = Path.GetFileName (path);
				return cache [path] = o;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => EngineHost.Output (message == null ? "Null" : message.ToString ());
		/// <summary>
		/// This is printed just like Log, with no error mark, unlike in Unity.
		/// </summary>
		public static void LogError (object message) => Log (message);
	}
}
