// Stand-in for the rest of the Unity engine that the scripts call: time, input, physics picking,
// scene loading, assets, audio, animation and math types. Not Unity; it draws and plays nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		/// <summary>Created when missing. The setter is the stand-in's own (the player's --data, or a test).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LogoQuizPlayer");
				return dataPath;
			}
			set
			{
				Directory.CreateDirectory(value);
				dataPath = value;
			}
		}

		public static void LoadLevel(string name) => World.QueueLoad(name, false);
		public static AsyncOperation LoadLevelAsync(string name) => World.QueueLoad(name, false);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => World.QueueLoad(name, true);

		public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			// Unlike Unity, the process does not end here; the host sees QuitRequested and stops
			// running frames.
			Engine.QuitRequested = true;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/30 s, where Unity measures each frame's real duration; Time.time likewise
		/// follows the frame count, so 90 frames are 3 s.
		/// </summary>
		public static float deltaTime => 1f / 30f;
		public static float time => World.frameCount / 30f;
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public static class Input
	{
		internal static bool mouseUp;
		internal static KeyCode keyDown;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public class Camera
	{
		public static Camera main => new Camera();
		/// <summary>
		/// Returns the screen point unchanged, where Unity projects it through the camera; each
		/// read of main also makes a new camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Collider2D : Behaviour { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>With a zero direction this is a point test: the enabled collider of an active object standing there.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
		{
			collider = World.Active().Where(g => g.transform.position.x == origin.x && g.transform.position.y == origin.y)
				.Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c != null && c.enabled)
		};
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		static int seedValue;

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}

		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	/// <summary>Unity's log: to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;/*.txt shipped beside the program as TextAssets.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*.txt").OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (T)(Object)new TextAsset { name = Path.GetFileNameWithoutExtension(f), text = File.ReadAllText(f) }).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		/// <summary>
		/// No sound is played, unlike Unity.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	/// <summary>Keeps its parameters and plays nothing, so every state has no length.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object
	{
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>The stand-in's own: whether the screen was read into it.</summary>
		internal bool holdsScreen;

		/// <summary>As in Unity, the screen can be read only once the frame is drawn; else an error is logged.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (World.drawingFrame) holdsScreen = true;
			else Debug.Log("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
		}
		public void Apply() { }
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
