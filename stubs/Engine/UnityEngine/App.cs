// Stands in for UnityEngine's Debug, Screen, Application and Resources; written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write("log: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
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


	public static class Application
	{
		public static void OpenURL(string url) { StandIn.Record("url: " + url); }
		public static void Quit() { PlayerPrefs.Save(); StandIn.QuitRequested = true; }
	}


	public static class Resources
	{
		internal static Dictionary<string, GameObject> s_Loaded = new Dictionary<string, GameObject>();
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
