// Stand-in for the rest of the engine that the scripts call: time, application, resources, saved
// preferences, input, camera, GUI, web requests, textures, renderers, particles, animation, sound and 2D
// physics bodies. Physics is not simulated: bodies keep what is set on them. Devices record what reaches them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string persistentDataPath = ".";
		public static void LoadLevel(string name) { Player.pendingScene = name; }
		public static void OpenURL(string url) { Player.OpenedURLs.Add(url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Player.Resource(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); Player.Errors.Add(message.ToString()); }
	}

	/// <summary>Kept as a file in the data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Reload()
		{
			values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
		}
		/// <summary>
		/// Every Set and DeleteKey writes the file at once, whereas Unity writes preferences to
		/// disk only on Save or when the application quits.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }
		public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values)); }
		/// <summary>
		/// A value stored by SetString that is not a number makes int.Parse throw here, whereas
		/// Unity gives defaultValue for a key of another type.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { string v; return values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Input
	{
		/// <summary>Set by the host, as the device's sensor would.</summary>
		public static Vector3 acceleration;
	}

	public static class Screen
	{
		/// <summary>
		/// This stays fixed unless the host sets it, whereas Unity reports the real screen width.
		/// </summary>
		public static int width = 960;
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		/// <summary>No screen here: the movie is recorded as played to its end.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Player.Movies.Add(path);
			return true;
		}
	}

	public static class GUILayout
	{
		internal static readonly List<string> shown = new List<string>();
		internal static string pressed;
		/// <summary>Host side: what the last OnGUI drew, and a button to press in the next one.</summary>
		public static IList<string> Shown { get { return shown; } }
		public static void Press(string text) { pressed = text; }
		public static void Label(string text) { shown.Add(text); }
		public static bool Button(string text) { shown.Add(text); return pressed == text; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A web request through .NET's HTTP client, which takes the standard proxy settings.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> task;
		public WWW(string url) { this.url = url; task = client.GetByteArrayAsync(url); }
		public readonly string url;
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// This keeps the raw bytes and leaves width and height as they were, whereas Unity decodes
		/// the image and resizes the texture to it.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { tex.data = bytes; }
	}

	public enum TextureFormat { DXT1 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		/// <summary>The image as it came; decoding it is renderer work.</summary>
		public byte[] data;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	[RequireComponent(typeof(Renderer))]
	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		public float time, startSize = 1, startLifetime = 5;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string playing;
		public readonly List<string> triggers = new List<string>();
		public void Play(string stateName) { playing = stateName; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Player.live)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f, bounciness;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		/// <summary>
		/// This changes velocity at once, even on a kinematic body, whereas Unity applies forces at
		/// the next physics step and not to kinematic bodies.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		/// <summary>
		/// The index is ignored, so any call replaces the single point list, whereas Unity sets
		/// only the path at that index.
		/// </summary>
		public void SetPath(int index, Vector2[] path) { points = path; }
	}

	public struct JointAngleLimits2D
	{
		public float min, max;
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 connectedAnchor;
		public JointAngleLimits2D limits;
	}

	/// <summary>A contact as the host reports it.</summary>
	public class Collision2D
	{
		public Collision2D(GameObject gameObject, Vector2 relativeVelocity) { this.gameObject = gameObject; this.relativeVelocity = relativeVelocity; }
		public readonly GameObject gameObject;
		public readonly Vector2 relativeVelocity;
	}
}
