// Stand-in for the Unity engine: objects, components and the scene's hierarchy.
// Not Unity: a plain model of what the game's scripts and the host rely on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary>Like Unity, a destroyed object counts as null.</summary>
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator == (Object x, Object y) { return (!x && !y) || (x && ReferenceEquals (x, y)); }
		public static bool operator != (Object x, Object y) { return !(x == y); }
		public override bool Equals (object other) { return other is Object o && this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>Immediate here; a GameObject goes with its components and children.</summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				go.transform.SetParent (null);
				go.DestroyTree ();
			} else if (obj is Component c && c.gameObject) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			} else if (!(obj is null)) {
				obj.destroyed = true;
			}
		}

		/// <summary>
		/// Does nothing in this stub; Unity keeps the target alive through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }

		/// <summary>The first component of type T on an active object.</summary>
		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in GameObject.scene.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T found)
							return found;
			return null;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();

		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach (new Transform ());
			scene.Add (this);
		}

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		/// <summary>Adds the [RequireComponent] types first, then calls Awake at once.</summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof(RequireComponent), true)) {
				if (required.m_Type0 == typeof(RectTransform) && !(transform is RectTransform))
					MakeRectTransform ();
				else if (GetComponent (required.m_Type0) == null)
					AddComponent (required.m_Type0);
			}
			Component component = Attach ((Component)Activator.CreateInstance (type));
			// Awake runs at once here even on an inactive object, whereas Unity delays it until
			// the object is first active.
			if (component is MonoBehaviour behaviour)
				Player.Added (behaviour);
			return component;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }

		public Component GetComponent (Type type)
		{
			return components.Find (c => type.IsInstanceOfType (c));
		}

		/// <summary>An active object by name.</summary>
		public static GameObject Find (string name)
		{
			// Only an exact name matches here; Unity also accepts a hierarchy path such as
			// "Parent/Child".
			return scene.Find (go => go.name == name && go.activeInHierarchy);
		}

		T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>Swaps the plain Transform for a RectTransform in the same place of the hierarchy.</summary>
		void MakeRectTransform ()
		{
			Transform old = transform;
			transform = new RectTransform { gameObject = this, localPosition = old.localPosition, parent = old.parent };
			components[components.IndexOf (old)] = transform;
			if (old.parent != null)
				old.parent.children[old.parent.children.IndexOf (old)] = transform;
			foreach (Transform child in old.children.ToArray ())
				child.SetParent (transform);
			old.destroyed = true;
		}

		internal void DestroyTree ()
		{
			foreach (Transform child in transform.children)
				child.gameObject.DestroyTree ();
			foreach (Component c in components)
				c.destroyed = true;
			destroyed = true;
			scene.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; internal set; }
		public Vector3 localPosition;

		public void SetParent (Transform newParent) { SetParent (newParent, true); }

		/// <summary>The same parent again keeps the child's place among its siblings.</summary>
		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			// worldPositionStays is ignored and localPosition is kept, unlike Unity, which adjusts
			// the local values to keep the world position when it is true.
			if (newParent == parent)
				return;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (parent != null)
				parent.children.Add (this);
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find (string n) { return children.Find (c => c.gameObject.name == n); }

		public Transform GetChild (int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>Awake, Start and the coroutines are run by the stand-in's Player.</summary>
	public class MonoBehaviour : Component
	{
		public void StartCoroutine (System.Collections.IEnumerator routine) { Player.StartCoroutine (this, routine); }

		public void StartCoroutine (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine ((System.Collections.IEnumerator)method.Invoke (this, null));
		}
	}
}
