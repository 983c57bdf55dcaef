// Stand-in for the Unity player loop: scene loading, the frame (Start, FixedUpdate, triggers,
// Update, LateUpdate, end-of-frame Destroy) and script messages found by name through reflection.
// The host registers a builder per scene and calls Frame(). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<MonoBehaviour> mBehaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> mDestroyQueue = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> mMethods = new Dictionary<string, MethodInfo>();
		static bool mLoading;
		static int mOrder;
		internal static string mPendingLevel;

		/// <summary>Exceptions thrown by scripts, printed and kept as Unity's console would.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static string loadedLevelName { get; private set; }

		public static void RegisterScene(string name, Action builder) { mScenes[name] = builder; }

		/// <summary>Destroys every object, runs the scene's builder, then every Awake.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in mObjects.ToArray()) DestroyNow(go);
			mObjects.Clear();
			mBehaviours.Clear();
			mDestroyQueue.Clear();
			Physics.Reset();
			mPendingLevel = null;
			loadedLevelName = name;
			mLoading = true;
			try { mScenes[name](); }
			finally { mLoading = false; }
			foreach (GameObject go in mObjects.ToArray())
				if (go.transform.parent is null && go.activeInHierarchy) AwakeTree(go);
		}

		public static void Frame()
		{
			Time.frameCount++;
			foreach (MonoBehaviour mb in mBehaviours.ToArray()) if (IsLive(mb)) EnsureStarted(mb);
			// FixedUpdate and the physics step run once per frame, and only while timeScale is
			// above 0. Unity instead runs them as many times as the fixed time step fits in the
			// frame.
			if (Time.timeScale > 0)
			{
				Call("FixedUpdate");
				Physics.Step();
			}
			Call("Update");
			Call("LateUpdate");
			Time.time += Time.deltaTime;
			Input.mEscape = false;
			ProcessDestroy();
			if (mPendingLevel != null) LoadScene(mPendingLevel);
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in mBehaviours.ToArray())
			{
				if (!IsLive(mb)) continue;
				EnsureStarted(mb);
				Invoke(mb, message, null);
			}
		}

		static bool IsLive(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.mStarted) return;
			mb.mStarted = true;
			Invoke(mb, "Start", null);
		}

		internal static void Register(MonoBehaviour mb)
		{
			mb.mOrder = mOrder++;
			mBehaviours.Add(mb);
			if (!mLoading && mb.gameObject.activeInHierarchy) AwakeOne(mb);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (mLoading) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) AwakeOne(mb);
		}

		static void AwakeOne(MonoBehaviour mb)
		{
			if (mb.mAwoken) return;
			mb.mAwoken = true;
			Invoke(mb, "Awake", null);
		}

		/// <summary>Copies an object, its components (field copies) and its children.</summary>
		internal static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject go = new GameObject(src.name);
			go.layer = src.layer;
			go.mActiveSelf = src.mActiveSelf;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				Component copy = c.CloneTo(go);
				go.mComponents.Add(copy);
				if (copy is MonoBehaviour mb) { mb.mOrder = mOrder++; mBehaviours.Add(mb); }
			}
			foreach (Transform child in src.transform.mChildren.ToArray()) Clone(child.gameObject, go.transform);
			return go;
		}

		/// <summary>Calls a script method by name (private and inherited ones too); false when there is none.</summary>
		public static bool Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo method = Find(mb.GetType(), name);
			if (method == null) return false;
			try
			{
				method.Invoke(mb, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (mMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
				if (found != null) break;
			}
			mMethods[key] = found;
			return found;
		}

		static void ProcessDestroy()
		{
			foreach (KeyValuePair<Object, float> entry in mDestroyQueue.ToArray())
			{
				if (entry.Value > Time.time) continue;
				mDestroyQueue.Remove(entry);
				if (entry.Key is GameObject go) DestroyNow(go);
				else if (entry.Key is Component c)
				{
					c.gameObject.mComponents.Remove(c);
					c.mDestroyed = true;
				}
			}
			mObjects.RemoveAll(o => o.mDestroyed);
			mBehaviours.RemoveAll(b => b.mDestroyed);
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
			// No OnDestroy is sent here or for a destroyed component, unlike Unity, which calls
			// OnDestroy on each destroyed script.
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			go.mDestroyed = true;
			go.transform.parent = null;
		}
	}
}
