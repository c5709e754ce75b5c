// Stand-in for the Unity engine's value types and static services: vectors, colours, Mathf, Random,
// Time, Input, Screen, Camera, Debug, Application and the yield instructions.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float i_x, float i_y) { x = i_x; y = i_y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float i_x, float i_y) { x = i_x; y = i_y; z = 0; }
		public Vector3(float i_x, float i_y, float i_z) { x = i_x; y = i_y; z = i_z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float i_x, float i_y, float i_z, float i_w) { x = i_x; y = i_y; z = i_z; w = i_w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion AngleAxis(float i_angle, Vector3 i_axis)
		{
			Vector3 n = i_axis.normalized;
			float h = i_angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}
		public static Quaternion Euler(float i_x, float i_y, float i_z)
		{
			return AngleAxis(i_y, Vector3.up) * AngleAxis(i_x, new Vector3(1, 0, 0)) * AngleAxis(i_z, Vector3.forward);
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		/// <summary>
		/// The up vector is ignored here, so the roll is always zero; Unity's LookRotation uses it
		/// to orient the result.
		/// </summary>
		public static Quaternion LookRotation(Vector3 i_forward, Vector3 i_up)
		{
			Vector3 f = i_forward.normalized;
			float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, pitch = -(float)Math.Asin(f.y) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float i_r, float i_g, float i_b) : this(i_r, i_g, i_b, 1) { }
		public Color(float i_r, float i_g, float i_b, float i_a) { r = i_r; g = i_g; b = i_b; a = i_a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float i_x, float i_y, float i_width, float i_height) { x = i_x; y = i_y; width = i_width; height = i_height; }
		public bool Overlaps(Rect o) { return x < o.x + o.width && o.x < x + width && y < o.y + o.height && o.y < y + height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	/// <summary>Seeded the same at every start, so a run repeats.</summary>
	public static class Random
	{
		static readonly System.Random _random = new System.Random(1);
		/// <summary>The int form excludes the top.</summary>
		public static int Range(int i_min, int i_max) { return i_max <= i_min ? i_min : _random.Next(i_min, i_max); }
		/// <summary>The float form includes the top.</summary>
		public static float Range(float i_min, float i_max) { return i_min + (float)_random.NextDouble() * (i_max - i_min); }
	}

	public static class Time
	{
		public const float FixedFrame = 1f / 30f;
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Fixed at a thirtieth of a second times timeScale in this stub, unlike Unity, whose
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return FixedFrame * timeScale; } }
	}

	public enum KeyCode { None, Escape, L }

	public static class Input
	{
		static KeyCode _down, _next;
		public static Vector3 mousePosition;
		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode i_key) { _next = i_key; }
		internal static void EndFrame() { _down = _next; _next = KeyCode.None; }
		public static bool GetKeyDown(KeyCode i_key) { return _down == i_key && i_key != KeyCode.None; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// Always 1920 by 1080 in this stub, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static int sleepTimeout;
	}

	/// <summary>An orthographic camera at the origin with size 3.2.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 3.2f;
		static Camera _main;
		/// <summary>
		/// Creates a camera when none exists, unlike Unity, where main is the first enabled camera
		/// tagged MainCamera, or null if there is none.
		/// </summary>
		public static Camera main { get { if(!_main) _main = new GameObject("Main Camera").AddComponent<Camera>(); return _main; } }
		public static Camera current { get { return null; } }
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 o = transform.position;
			return new Vector3((p.x - o.x + HalfWidth) / (2 * HalfWidth), (p.y - o.y + orthographicSize) / (2 * orthographicSize), p.z - o.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 o = transform.position;
			return new Vector3(o.x + (p.x / Screen.width * 2 - 1) * HalfWidth, o.y + (p.y / Screen.height * 2 - 1) * orthographicSize, o.z + p.z);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TextAnchor { MiddleCenter, MiddleRight }

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error in this stub rather than to Unity's console and log file.
		/// </summary>
		public static void Log(object i_message) { Console.Error.WriteLine(i_message); }
		public static void LogError(object i_message) { Console.Error.WriteLine("ERROR: " + i_message); }
		public static void LogException(Exception i_ex) { Console.Error.WriteLine("EXCEPTION: " + i_ex); }
	}

	public static class Application
	{
		public static void LoadLevel(string i_name) { Engine.PendingLevel = i_name; }
		public static void Quit() { Engine.QuitRequested = true; PlayerPrefs.Save(); }
	}

	public class WaitForEndOfFrame { }
	public class WaitForSeconds
	{
		internal float _until;
		public WaitForSeconds(float i_seconds) { _until = Time.time + i_seconds; }
	}

	/// <summary>
	/// The type argument is ignored here, unlike Unity, which adds the required component when this
	/// one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type i_type) { } }
}
