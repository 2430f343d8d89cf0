// Stands in for UnityEngine's Debug, Screen, Application, SystemInfo and Resources; written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write("log: ", message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("log: ", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("error: ", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("error: ", exception); }
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			StandIn.Record(line);
			Console.Error.WriteLine(line);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static void OpenURL(string url) { StandIn.Record("url: " + url); }
		public static void Quit() { PlayerPrefs.Save(); StandIn.QuitRequested = true; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> s_Loaded = new Dictionary<string, GameObject>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		// A blank placeholder prefab (an asset outside the scene, with an Animation) when Resources/<path>.prefab ships with the program.
		public static Object Load(string path, Type type)
		{
			if (!type.IsAssignableFrom(typeof(GameObject))) return null;
			GameObject go;
			if (!s_Loaded.TryGetValue(path, out go))
			{
				if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
				s_Loaded[path] = go = new GameObject(Path.GetFileName(path), true);
				go.AddComponent<Animation>();
			}
			return go;
		}
	}
}
