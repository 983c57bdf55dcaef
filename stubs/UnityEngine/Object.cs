// Stand-in for the Unity engine (UnityEngine.dll): the object model. Objects, components and the
// transform tree, with only the members the game's scripts call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.mDestroyed;
			bool bNull = b is null || b.mDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object obj ? this == obj : (o is null && mDestroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			if (original is TextAsset text) return new TextAsset(text.text);
			GameObject go = (GameObject)original;
			GameObject copy = Engine.Clone(go, null);
			copy.transform.position = go.transform.position;
			copy.transform.eulerAngles = go.transform.eulerAngles;
			Engine.AwakeTree(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = (GameObject)original;
			GameObject copy = Engine.Clone(go, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AwakeTree(copy);
			return copy;
		}

		/// <summary>Removes the object at the end of the frame (or t seconds later).</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is null) return;
			Engine.mDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in Engine.mObjects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.mComponents)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			mComponents.Add(transform);
			Engine.mObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && !mDestroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			// Only Awake is sent here, while Unity would also send OnEnable or OnDisable.
			if (activeInHierarchy) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour mb) Engine.Register(mb);
			return c;
		}

		public T GetComponent<T>() where T : class { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive) where T : class
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents) if (c is T t) list.Add(t);
			foreach (Transform child in go.transform.mChildren.ToArray()) Collect(child.gameObject, list, includeInactive);
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A missing method is ignored, unlike Unity's default, which logs an error when no
			// script takes the message.
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour mb) Engine.Invoke(mb, methodName, value);
		}

		/// <summary>Finds an active object by name; "A/B" names B under a parent A.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.mObjects)
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = !(t is null) && t.gameObject.name == path[i];
				}
				if (match) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal virtual Component CloneTo(GameObject go)
		{
			// This is a shallow copy of every field, so references, lists included, are shared
			// with the original. Unity instead copies serialized fields and points references
			// inside the copied hierarchy at the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal int mOrder;

		internal override Component CloneTo(GameObject go)
		{
			MonoBehaviour mb = (MonoBehaviour)base.CloneTo(go);
			mb.mAwoken = false;
			mb.mStarted = false;
			return mb;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// World position and rotation are kept but world scale is not, whereas Unity keeps
				// world scale as well.
				Vector3 pos = position;
				Vector3 rot = eulerAngles;
				if (!(mParent is null)) mParent.mChildren.Remove(this);
				mParent = value;
				if (!(value is null)) value.mChildren.Add(this);
				position = pos;
				eulerAngles = rot;
			}
		}

		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity, where it scales the local position.
			get { return mParent is null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		public Vector3 eulerAngles
		{
			// Adding angles is exact only for turns about one axis, whereas Unity composes the
			// rotations.
			get { return mParent is null ? localEulerAngles : mParent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = mParent is null ? value : value - mParent.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; !(t is null); t = t.mParent) if (ReferenceEquals(t, other)) return true;
			return false;
		}
		public void Translate(Vector3 translation) { position = position + translation; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
