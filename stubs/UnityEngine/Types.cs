// Stand-in for the Unity engine (UnityEngine.dll): values, time, random, input, screen, resources,
// PlayerPrefs, logging, camera, light, renderers and sound. Only what the game's scripts call; art
// and sound are blank placeholders. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>A rotation kept as the Euler angles it was made from (Unity's Z, X, Y order).</summary>
	public struct Quaternion
	{
		/// <summary>
		/// Unity's eulerAngles recomputes the rotation when set and reads back angles in 0 to 360;
		/// here it is a plain field that keeps the angles given, such as -90, and assigning it
		/// changes nothing unless all four components are zero.
		/// </summary>
		public Vector3 eulerAngles;
		float mX, mY, mZ, mW;

		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion qx = Axis(1, 0, 0, euler.x), qy = Axis(0, 1, 0, euler.y), qz = Axis(0, 0, 1, euler.z);
			Quaternion q = Mul(Mul(qy, qx), qz);
			q.eulerAngles = euler;
			return q;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			Quaternion r = q.mW == 0 && q.mX == 0 && q.mY == 0 && q.mZ == 0 ? Euler(q.eulerAngles) : q;
			r.mX = -r.mX; r.mY = -r.mY; r.mZ = -r.mZ;
			r.eulerAngles = -q.eulerAngles;
			return r;
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion { mX = ax * s, mY = ay * s, mZ = az * s, mW = (float)Math.Cos(half) };
		}

		static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion
			{
				mW = a.mW * b.mW - a.mX * b.mX - a.mY * b.mY - a.mZ * b.mZ,
				mX = a.mW * b.mX + a.mX * b.mW + a.mY * b.mZ - a.mZ * b.mY,
				mY = a.mW * b.mY - a.mX * b.mZ + a.mY * b.mW + a.mZ * b.mX,
				mZ = a.mW * b.mZ + a.mX * b.mY - a.mY * b.mX + a.mZ * b.mW,
			};
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			if (q.mW == 0 && q.mX == 0 && q.mY == 0 && q.mZ == 0) q = Euler(q.eulerAngles);
			Quaternion p = Mul(Mul(q, new Quaternion { mX = v.x, mY = v.y, mZ = v.z }), new Quaternion { mX = -q.mX, mY = -q.mY, mZ = -q.mZ, mW = q.mW });
			return new Vector3(p.mX, p.mY, p.mZ);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public bool Intersects(Bounds o)
		{
			return Math.Abs(center.x - o.center.x) < extents.x + o.extents.x
				&& Math.Abs(center.y - o.center.y) < extents.y + o.extents.y
				&& Math.Abs(center.z - o.center.z) < extents.z + o.extents.z;
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
	}

	public static class Random
	{
		static System.Random mRandom = new System.Random();
		public static int seed { set { mRandom = new System.Random(value); } }
		/// <summary>The int form excludes max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : mRandom.Next(min, max); }
		/// <summary>The float form includes max.</summary>
		public static float Range(float min, float max) { return min + (float)mRandom.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		/// <summary>
		/// Unity measures each frame's real length; here every frame is one fixed step, 0.02 s
		/// times timeScale, so 50 frames are one second.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, where Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The scene changes when the current frame ends.</summary>
		public static void LoadLevel(string name) { Engine.mPendingLevel = name; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool mEscape;
		/// <summary>
		/// No touches ever, unlike Unity on a touch screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && mEscape; }
		/// <summary>The back key, down for the next frame.</summary>
		public static void PressEscape() { mEscape = true; }
	}

	public static class Debug
	{
		public static bool enabled = true;
		public static void Log(object message) { if (enabled) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (enabled) Console.WriteLine(message); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/PATH.json beside the assemblies.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
		}
	}

	/// <summary>Saved values, written through to one JSON file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> mValues;
		static string mPath = "PlayerPrefs.json";

		public static string path
		{
			get { return mPath; }
			set { mPath = value; mValues = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (mValues == null)
					mValues = File.Exists(mPath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(mPath)) : new Dictionary<string, string>();
				return mValues;
			}
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }
		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(mPath, JsonSerializer.Serialize(Values)); }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		/// <summary>The first camera of an object named MainCamera, else the first camera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.Find("MainCamera");
				// With no camera at all, indexing the empty array throws, where Unity's
				// Camera.main gives null.
				return go != null ? go.GetComponent<Camera>() : (Camera)Object.FindObjectsOfType(typeof(Camera))[0];
			}
		}

		/// <summary>Orthographic: the camera's centre is the screen's centre, orthographicSize half its height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float unit = Screen.height / 2f / orthographicSize;
			Vector3 d = position - transform.position;
			// The camera's rotation and viewport rect are ignored, unlike Unity.
			return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
	}

	public class Material
	{
		Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { mColors = new Dictionary<string, Color>(source.mColors); }
		public void SetColor(string propertyName, Color color) { mColors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return mColors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override Component CloneTo(GameObject go)
		{
			Renderer r = (Renderer)base.CloneTo(go);
			r.material = new Material(material);
			return r;
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the name is kept; length, channels, frequency and stream are ignored, unlike
			// Unity, which makes a clip of that size.
			return new AudioClip { name = name };
		}
	}

	/// <summary>Playing prints "sound: NAME".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() { Console.WriteLine("sound: " + clip.name); }
		/// <summary>
		/// Stop does nothing and PlayOneShot ignores volume.
		/// </summary>
		public void Stop() { }
		public void PlayOneShot(AudioClip oneShot, float volume) { Console.WriteLine("sound: " + oneShot.name); }
	}
}
