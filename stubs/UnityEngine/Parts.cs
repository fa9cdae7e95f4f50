// Stand-in for Unity's engine (not Unity): parts that only keep their state (rendering, text, sound,
// particles, animation, gizmos), the log, and PlayerPrefs kept in a KEY=VALUE text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect textureRect;
		public Texture2D texture;
		public Vector2 pivot;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, textureRect = rect, pivot = pivot, name = texture ? texture.name : string.Empty };
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUISkin : Object { }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		/// <summary>
		/// isPlaying stays true until Stop is called, even after the clip's length has passed,
		/// while Unity clears it when the clip ends; ParticleSystem.isPlaying below works the same
		/// way.
		/// </summary>
		public bool isPlaying { get; private set; }
		public float delay { get; private set; }
		public void Play() { isPlaying = true; delay = 0; }
		public void PlayDelayed(float seconds) { isPlaying = true; delay = seconds; }
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	// Keeps its parameters; it has no states.
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
		/// <summary>
		/// The state is always a default one with nameHash 0 here, whatever parameters are set,
		/// while Unity reports the state the animator is in.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo();
		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output("[log] " + message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// The host names the file; without one the values stay in memory.
		public static void Use(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		/// <summary>
		/// Values are kept as untyped text, so a number stored with SetString is read by GetInt
		/// here, where Unity keeps the types apart and gives the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) =>
			values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			values.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);

		static void Set(string key, string value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
		}
	}
}
