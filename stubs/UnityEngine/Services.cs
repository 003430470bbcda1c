// Stand-in for the Unity engine's services: Application, Debug, PlayerPrefs, Random, JsonUtility,
// Resources, assets and WWW. Not Unity: the host sets what the engine would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// These are settable only in this stub; in Unity platform, identifier and
		/// persistentDataPath are read-only.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static string identifier { get; set; } = "";
		public static string persistentDataPath { get; set; } = Path.Combine (Path.GetTempPath (), "persistentData");

		/// <summary>The last URL opened; there is no browser, so it is printed and kept.</summary>
		public static string openedURL { get; private set; }

		public static void OpenURL (string url)
		{
			openedURL = url;
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }

		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }

		public static void LogException (Exception exception) { Console.WriteLine ("Exception: " + exception); }
	}

	/// <summary>Kept in PlayerPrefs.json in persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Prefs {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					prefs = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
				}
				return prefs;
			}
		}

		/// <summary>A value of another type counts as missing, as in Unity.</summary>
		static string Get (string key, string type)
		{
			string value;
			return Prefs.TryGetValue (key, out value) && value.StartsWith (type) ? value.Substring (type.Length) : null;
		}

		static void Set (string key, string type, string value)
		{
			Prefs[key] = type + value;
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (prefs));
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			string value = Get (key, "i:");
			return value == null ? defaultValue : int.Parse (value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			string value = Get (key, "f:");
			return value == null ? defaultValue : float.Parse (value, CultureInfo.InvariantCulture);
		}

		public static string GetString (string key, string defaultValue = "") { return Get (key, "s:") ?? defaultValue; }

		public static void SetInt (string key, int value) { Set (key, "i:", value.ToString (CultureInfo.InvariantCulture)); }

		public static void SetFloat (string key, float value) { Set (key, "f:", value.ToString ("R", CultureInfo.InvariantCulture)); }

		public static void SetString (string key, string value) { Set (key, "s:", value); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
	}

	public static class Resources
	{
		public static Object GetBuiltinResource (Type type, string path)
		{
			// Any path gives a new empty object named after it here, whereas Unity loads the
			// built-in asset and reports an unknown path as an error.
			Object resource = (Object)Activator.CreateInstance (type);
			resource.name = path;
			return resource;
		}
	}

	public class Font : Object { }

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		/// <summary>The bytes LoadImage kept: this is no renderer, so they are not decoded.</summary>
		public byte[] loadedBytes { get; private set; }

		public Texture2D (int width, int height) { this.width = width; this.height = height; }

		public bool LoadImage (byte[] data)
		{
			loadedBytes = data;
			// Any non-null data counts as loaded and width and height stay as constructed; Unity
			// returns false for data it cannot decode and resizes the texture to the image.
			return data != null;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// pivot and pixelsPerUnit are ignored here; Unity keeps them on the sprite.
			return new Sprite { texture = texture, rect = rect };
		}
	}

	/// <summary>A real HTTP GET, started at once; a coroutine yielding it waits until it is done.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		readonly Task request;

		public WWW (string url) { request = Get (url); }

		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>Null on success, else the failure's message.</summary>
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString (bytes); } }
		/// <summary>Releases the downloaded bytes.</summary>
		public void Dispose () { bytes = null; }

		async Task Get (string url)
		{
			try {
				using (HttpResponseMessage response = await http.GetAsync (url)) {
					bytes = await response.Content.ReadAsByteArrayAsync ();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}
}
