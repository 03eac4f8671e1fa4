// Stand-in for the Unity engine's runtime services (namespace UnityEngine): time, saved prefs, the
// log, level loading, the screen, immediate-mode GUI taps, coroutine waits and web requests. Only
// the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return 0.1f; } }
		public static int frameCount { get; internal set; }
		public static float time { get { return (float) (frameCount * (double) deltaTime); } }
	}

	/// <summary>Int and string values by key, kept for the process.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key) is int value ? value : 0;
		}

		public static string GetString(string key)
		{
			return values.GetValueOrDefault(key) as string ?? string.Empty;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		/// <summary>Records the level and leaves loading it to the host, once this frame is done.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.levelToLoad = name;
			Console.WriteLine("Application.LoadLevel " + name);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	/// <summary>Nothing is drawn; a button takes the host's pending tap where it falls inside it.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (Host.tap == null)
				return false;
			Vector3 point = matrix.InversePoint(Host.tap.Value);
			if (!position.Contains(point.x, point.y))
				return false;
			Host.tap = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Fetches the url over HTTP; a coroutine that yields it goes on once it is done.</summary>
	public class WWW
	{
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = Fetch(url);
		}

		public bool isDone { get { return download.IsCompleted; } }
		public int bytesDownloaded { get { return isDone ? download.Result.Length : 0; } }

		static async Task<byte[]> Fetch(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
					return await (await client.GetAsync(url)).Content.ReadAsByteArrayAsync();
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}

		internal bool Finish()
		{
			download.Wait();
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
