// Stand-in for the Unity engine's services: time, input, screen, scenes, saved preferences,
// resources, the console and the web requests. The host sets the input and the screen size.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Escape, A
	}

	public sealed class SerializeField : Attribute { }

	public static class Time
	{
		static float scale = 1;
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float deltaTime { get { return Engine.frameStep * scale; } }
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
		public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static Collider pointed;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Any button but 0 gives false in these three checks; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = mouseUp = false;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		/// <summary>
		/// Fixed at true; Unity gives false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void LoadLevel(string name) { Engine.Load(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.Load(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.Load(name, true); }

		public static void Quit()
		{
			Engine.Log("[Application] Quit");
			Engine.Quit();
		}
	}

	public class YieldInstruction { }

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The warning is marked only by a text prefix on an ordinary log line; Unity adds no
		/// prefix and logs the message as a warning entry instead.
		/// </summary>
		public static void LogWarning(object message) { Engine.Log("[Warning] " + message); }
	}

	/// <summary>
	/// Saved preferences. When the host names a file they are kept there, so they outlive the
	/// program as on a device; otherwise they live in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static string path;
		static Dictionary<string, object> values;

		static Dictionary<string, object> All
		{
			get
			{
				if(values == null)
				{
					values = new Dictionary<string, object>();
					if(path != null && File.Exists(path))
					{
						foreach(string line in File.ReadAllLines(path))
						{
							string[] p = line.Split('\t');
							if(p.Length < 3)
								continue;
							string v = Uri.UnescapeDataString(p[2]);
							values[Uri.UnescapeDataString(p[0])] = p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : p[1] == "i" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : v;
						}
					}
				}
				return values;
			}
		}

		internal static void Reset(string file)
		{
			path = file;
			values = null;
		}

		static void Set(string key, object value)
		{
			All[key] = value;
			if(path == null)
				return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is float ? "f" : kv.Value is int ? "i" : "s";
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + kind + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(path, lines);
		}

		static T Get<T>(string key, T fallback)
		{
			object v;
			return All.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}

		public static bool HasKey(string key) { return All.ContainsKey(key); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Prefabs the host registers by path, and text files of the Resources folder shipped with the
	/// scripts.
	/// </summary>
	public static class Resources
	{
		internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path, Type type)
		{
			Object asset;
			if(Engine.assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset))
				return asset;
			if(type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = Path.Combine(folder, path + ".txt");
				if(File.Exists(file))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// A real HTTP request; it is made when the object is created, so it is done by the time a
	/// coroutine waits on it.
	/// </summary>
	public sealed class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			text = string.Empty;
			try
			{
				HttpResponseMessage answer = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = answer.Content.ReadAsStringAsync().Result;
				if(!answer.IsSuccessStatusCode)
					error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch(Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
			isDone = true;
		}
	}
}
