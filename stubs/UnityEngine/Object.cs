// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Object
	{
		static int ids;
		internal readonly int id = ++ids;
		internal bool destroyed, dying;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public static implicit operator bool (Object o) => o is not null && !o.destroyed;
		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => id;
		public override string ToString () => name + " (" + GetType ().FullName + ")";
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object => EngineHost.Clone (original, position, rotation, true);
		public static T Instantiate<T> (T original) where T : Object => EngineHost.Clone (original, default, default, false);
		public static void Destroy (Object obj) => EngineHost.Destroy (obj);
		public static void DontDestroyOnLoad (Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			// Here a child marks its root to be kept; Unity instead warns that DontDestroyOnLoad
			// only works for root GameObjects.
			if (g)
				g.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new ();
		internal bool act = true, keep, prefab;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			EngineHost.objects.Add (this);
			transform = new Transform ();
			Attach (transform);
		}
		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			EngineHost.comps.Add (c);
			EngineHost.sleeping.Add (c);
		}
		internal bool IsPrefab => transform.root.gameObject.prefab;
		public bool activeSelf => act;
		public bool activeInHierarchy => act && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive (value); }
		public void SetActive (bool value)
		{
			if (act == value)
				return;
			act = value;
			if (value)
				EngineHost.Wake ();
		}
		/// <summary>
		/// Only an exact name is matched; Unity's GameObject.Find also treats a name containing '/'
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => EngineHost.Objects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public Component AddComponent (Type type) => EngineHost.Add (this, type);
		public Component AddComponent (string type) => AddComponent (EngineHost.TypeOf (type));
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c));
		public Component GetComponent (string type) { var t = EngineHost.TypeOf (type); return t == null ? null : GetComponent (t); }
		public T GetComponent<T> () where T : Component => GetComponent (typeof (T)) as T;
		/// <summary>
		/// A tag that is not defined simply compares false in this stub, unlike Unity, which
		/// reports the undefined tag as an error.
		/// </summary>
		public bool CompareTag (string tag) => this.tag == tag;
		public void SendMessage (string methodName, object value = null)
		{
			// With no method of that name, nothing happens here; Unity's SendMessage by default
			// logs an error that the message has no receiver.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				if (!b.destroyed)
					b.CallMessage (methodName, value == null ? new object [0] : new [] { value });
		}
		public GUITexture guiTexture => GetComponent<GUITexture> ();
		public GUIText guiText => GetComponent<GUIText> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public Renderer renderer => GetComponent<Renderer> ();
		internal Rigidbody rigidbody => GetComponent<Rigidbody> ();
	}

	public class Component : Object
	{
		internal bool awoken, started;
		internal Dictionary<string, (MethodInfo, int)[]> msgs;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public GUITexture guiTexture => gameObject.guiTexture;
		public GUIText guiText => gameObject.guiText;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public Component GetComponent (string type) => gameObject.GetComponent (type);
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public bool CompareTag (string tag) => gameObject.tag == tag;
		public void SendMessage (string methodName, object value = null) => gameObject.SendMessage (methodName, value);
		internal virtual void OnWake () { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool Runs => !destroyed && enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) => EngineHost.StartCo (this, routine);
		public static void print (object message) => Debug.Log (message);
		internal override void OnWake () => CallMessage ("Awake");
		internal bool HasMessage (string name) => EngineHost.FindMethod (this, name, -1) != null;
		// Calls the named method; an exception is logged in one line, an IEnumerator result runs as a coroutine.
		internal object CallMessage (string name, params object[] args)
		{
			var m = EngineHost.FindMethod (this, name, args.Length);
			if (m == null)
				return null;
			object r;
			try {
				r = m.Invoke (this, args.Length == 0 || m.GetParameters ().Length == 0 ? null : args);
			} catch (Exception e) {
				EngineHost.LogException (e is TargetInvocationException t ? t.InnerException : e);
				return null;
			}
			if (r is IEnumerator it)
				StartCoroutine (it);
			return r;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new ();
		internal object wait;
		internal long frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform par;
		[NonSerialized] internal List<Transform> children = new ();

		public Transform parent { get => par; set => SetParent (value); }
		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, sc = lossyScale;
			var rot = rotation;
			par?.children.Remove (this);
			par = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = p is null ? sc : Div (sc, p.lossyScale);
			}
		}
		static Vector3 Div (Vector3 a, Vector3 b) => new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public Transform root => par is null ? this : par.root;
		public Vector3 position
		{
			get => par is null ? localPosition : par.TransformPoint (localPosition);
			set => localPosition = par is null ? value : par.InverseTransformPoint (value);
		}
		public Quaternion rotation
		{
			get => par is null ? localRotation : par.rotation * localRotation;
			set => localRotation = (par is null ? value : Quaternion.Inverse (par.rotation) * value).Norm ();
		}
		public Vector3 lossyScale => par is null ? localScale : Vector3.Scale (par.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation (value); }
		public Vector3 TransformPoint (Vector3 p)
		{
			var v = localPosition + localRotation * Vector3.Scale (localScale, p);
			return par is null ? v : par.TransformPoint (v);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			if (par is not null)
				p = par.InverseTransformPoint (p);
			return Div (Quaternion.Inverse (localRotation) * (p - localPosition), localScale);
		}
		public int childCount => children.Count;
		public IEnumerator GetEnumerator () => children.ToArray ().GetEnumerator ();
		public Transform Find (string name)
		{
			var t = this;
			foreach (var part in name.Split ('/'))
				if ((t = t.children.FirstOrDefault (c => c.name == part)) is null)
					return null;
			return t;
		}
		public Transform FindChild (string name) => Find (name);
		public void Rotate (Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn (Quaternion.AngleAxis (angle, axis), relativeTo);
		public void Rotate (Vector3 eulerAngles, Space relativeTo = Space.Self) => Turn (Quaternion.Euler (eulerAngles), relativeTo);
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) => Turn (Quaternion.Euler (x, y, z), relativeTo);
		void Turn (Quaternion q, Space s)
		{
			if (s == Space.Self)
				localRotation = (localRotation * q).Norm ();
			else
				rotation = q * rotation;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
