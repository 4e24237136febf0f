// Stand-in for the game engine (UnityEngine): value types, assets, sound and drawing. There is no
// renderer, so GUI and Gizmos draw nothing; AudioSource writes a line for each sound it plays.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }

		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		/// <summary>
		/// Ignores the delay and plays nothing: it writes the clip's name and volume to the
		/// console, while Unity plays the clip after delay seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Console.WriteLine("music: " + clip.name + " (volume " + volume + ")"); }

		public void PlayOneShot(AudioClip sound) { Console.WriteLine("sound: " + sound.name + " (volume " + volume + ")"); }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = new Color(1, 1, 1, 1);

		/// <summary>
		/// Draws nothing here, unlike Unity, which draws the image.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { }
	}

	public static class Gizmos
	{
		public static Color color;

		/// <summary>
		/// Draws nothing here; Unity draws a cube gizmo.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum ScaleMode { StretchToFill, ScaleAndCrop }
}
