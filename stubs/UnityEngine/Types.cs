// Stand-in for the Unity engine (not rebuilt): values, assets, audio and the engine's static
// services that the game's scripts call. Nothing is drawn; a sound played is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored here, unlike Unity, which uses them to cut and anchor the
		/// sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture.name };
		}
	}

	public class TextAsset : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			PlayOneShot(clip);
		}

		/// <summary>
		/// volumeScale is ignored here, unlike Unity, which scales the clip's volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			isPlaying = true;
			Debug.Log("sound: " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// These do nothing here, unlike Unity, where the particles play, stop and clear.
		/// </summary>
		public void Play() { }

		public void Stop() { }

		public void Clear() { }
	}

	public class Camera : Behaviour { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>Host side: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool runInBackground;
		public static bool hasQuit;

		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// Only a flag is set here, unlike Unity, where the player quits.
		/// </summary>
		public static void Quit()
		{
			hasQuit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("open url: " + url);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		/// <summary>Host side: key=value lines, one a key.</summary>
		public static void Load(string path)
		{
			values.Clear();
			foreach (string line in File.ReadAllLines(path))
				if (line.Contains("="))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static string GetString(string key)
		{
			return values.ContainsKey(key) ? values[key] : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host side: makes a prefab or asset loadable; a GameObject leaves the scene.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject)
				Engine.roots.Remove((GameObject)asset);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		/// <summary>A registered asset, or a Sprite named after Resources/path.png when that file exists.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (assets.ContainsKey(path))
				return assets[path] as T;
			if (typeof(T) == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return new Sprite { name = Path.GetFileName(path) } as T;
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("error: " + exception);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// System.Text.Json also writes public properties, unlike Unity's JsonUtility, which writes
		/// only fields.
		/// </summary>
		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
