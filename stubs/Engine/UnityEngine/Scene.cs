// Stands in for UnityEngine's single scene, player loop and coroutine runner (plus the host's StandIn API); written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static List<string> Happened = new List<string>();
		public static bool QuitRequested;
		static string s_PrefsFile;
		public static string PrefsFile { get { return s_PrefsFile; } set { s_PrefsFile = value; PlayerPrefs.Load(); } }

		public static void Record(string line) { lock (Happened) Happened.Add(line); }
		public static List<string> TakeHappened() { lock (Happened) { List<string> l = new List<string>(Happened); Happened.Clear(); return l; } }
		public static IEnumerable<GameObject> AllObjects() { return new List<GameObject>(Scene.s_Objects); }
		public static void PressKey(KeyCode key) { Input.s_Queued.Add(key); }
		public static void SendFocus(bool focus)
		{
			foreach (Component c in Scene.LiveComponents(false)) Scene.Send(c, "OnApplicationFocus", focus);
		}
		public static void SendTrigger(GameObject target, Collider other)
		{
			foreach (Component c in target.m_Components.ToArray()) Scene.Send(c, "OnTriggerEnter", other);
		}

		public static void Reset()
		{
			foreach (GameObject go in Scene.s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			Scene.s_Objects.Clear(); Scene.s_Routines.Clear(); Scene.s_Doomed.Clear();
			Resources.s_Loaded.Clear();
			Time.time = Time.deltaTime = 0f; Time.frameCount = 0; Scene.s_Time = 0;
			Input.s_Queued.Clear(); Input.s_Down.Clear();
			s_PrefsFile = null; PlayerPrefs.Load();
			lock (Happened) Happened.Clear();
			QuitRequested = false;
			Screen.width = 800; Screen.height = 480;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Scene.s_Time += Time.deltaTime;
			Time.time = (float)Scene.s_Time;
			Time.frameCount++;
			Input.s_Down = Input.s_Queued; Input.s_Queued = new HashSet<KeyCode>();

			List<Component> live = Scene.LiveComponents(true);
			foreach (Component c in live) Scene.StartIfNeeded(c);
			foreach (Component c in live) if (c.Live) { Scene.StartIfNeeded(c); Scene.Send(c, "Update"); }

			foreach (Coroutine co in Scene.s_Routines.ToArray())
			{
				if (!Scene.s_Routines.Contains(co)) continue;
				MonoBehaviour o = co.m_Owner;
				if (o.m_Destroyed || o.m_GO != null && !o.m_GO.activeInHierarchy) { Scene.s_Routines.Remove(co); continue; }
				if (Scene.Ready(co)) Scene.Step(co);
			}

			Scene.DestroyPending();
			Input.s_Down.Clear();
		}
	}

	internal static class Scene
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Coroutine> s_Routines = new List<Coroutine>();
		internal static List<Object> s_Doomed = new List<Object>();
		internal static double s_Time;
		static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> l = new List<GameObject> { root };
			for (int i = 0; i < l.Count; i++) foreach (Transform t in l[i].transform.m_Children) l.Add(t.m_GO);
			return l;
		}

		internal static List<Component> LiveComponents(bool enabledOnly)
		{
			List<Component> l = new List<Component>();
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (!enabledOnly || c.Live) l.Add(c);
			return l;
		}

		internal static void Send(Component c, string message, params object[] args)
		{
			Type type = c.GetType();
			MethodInfo m;
			if (!s_Methods.TryGetValue((type, message), out m))
			{
				for (Type t = type; m == null && t != typeof(Component) && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == message && mi.GetParameters().Length == args.Length) { m = mi; break; }
				s_Methods[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
		}

		internal static void StartIfNeeded(Component c)
		{
			if (c.Live && !c.m_Started) { c.m_Started = true; Send(c, "Start"); }
		}

		internal static void Activate(Component c)
		{
			if (!c.m_Awoken) { c.m_Awoken = true; Send(c, "Awake"); }
			if (c.Live && !c.m_EnableSent) { c.m_EnableSent = true; Send(c, "OnEnable"); }
		}
		internal static void Enable(Behaviour b) { Activate(b); }
		internal static void Disable(Component c)
		{
			if (c.m_EnableSent) { c.m_EnableSent = false; Send(c, "OnDisable"); }
		}

		internal static void ChangeActivity(GameObject root, Action change)
		{
			List<GameObject> tree = Tree(root);
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject g = tree[i];
				if (before[i] == g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!before[i]) { if (g.activeInHierarchy) Activate(c); }
					else { Disable(c); s_Routines.RemoveAll(r => r.m_Owner == c); }
				}
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.m_GO != null && !owner.m_GO.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner };
			co.m_Stack.Push(routine);
			s_Routines.Add(co);
			Step(co);
			return co;
		}

		internal static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.m_WaitFrame) return false;
			if (co.m_Wait is WaitForSeconds) return s_Time + 1e-5 >= co.m_Until;
			if (co.m_Wait is Coroutine c) return c.m_Done;
			if (co.m_Wait is WWW w) return w.isDone;
			// A WaitForEndOfFrame is treated like null and resumes on the next frame, where Unity
			// resumes it at the end of the current frame.
			return true;
		}

		internal static void Step(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); more = false; co.m_Stack.Clear(); }
				if (!s_Routines.Contains(co)) return;
				if (!more)
				{
					if (co.m_Stack.Count > 0) co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.m_Done = true; s_Routines.Remove(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { co.m_Stack.Push(inner); continue; }
				co.m_Wait = y;
				co.m_WaitFrame = Time.frameCount;
				if (y is WaitForSeconds ws) co.m_Until = s_Time + ws.m_Seconds;
				return;
			}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null) s_Doomed.Add(obj);
		}

		internal static void DestroyPending()
		{
			while (s_Doomed.Count > 0)
			{
				List<Object> doomed = s_Doomed;
				s_Doomed = new List<Object>();
				foreach (Object o in doomed)
				{
					if (o.m_Destroyed) continue;
					if (o is GameObject go)
					{
						Transform p = go.transform.m_Parent;
						foreach (GameObject g in Tree(go))
						{
							foreach (Component c in g.m_Components.ToArray()) Kill(c);
							g.m_Destroyed = true;
							s_Objects.Remove(g);
						}
						if (p != null) p.m_Children.Remove(go.transform);
					}
					else if (o is Component c) { Kill(c); if (!(c is Transform)) c.m_GO.m_Components.Remove(c); }
					else o.m_Destroyed = true;
				}
			}
		}

		static void Kill(Component c)
		{
			if (c.m_Destroyed) return;
			Disable(c);
			if (c.m_Awoken) Send(c, "OnDestroy");
			c.m_Destroyed = true;
			s_Routines.RemoveAll(r => r.m_Owner == c);
		}

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).m_GO;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = Copy(src, null, map, sources);
			root.name = src.name + "(Clone)";
			foreach (Component s in sources)
			{
				Component d = (Component)map[s];
				// Every instance field is copied, private and non-serialized ones included. Lists,
				// other non-Unity objects and arrays with no cloned members stay shared with the
				// source. Unity's Instantiate copies only serialized fields and gives serialized
				// lists and arrays their own copies.
				for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (t == typeof(Transform) && (f.Name == "m_Parent" || f.Name == "m_Children")) continue;
						object v = f.GetValue(s);
						Object mapped;
						if (v is Object o && map.TryGetValue(o, out mapped)) v = mapped;
						else if (v is Object[] arr && Array.Exists(arr, e => e is Object && map.ContainsKey(e)))
						{
							Array copy = (Array)arr.Clone();
							for (int i = 0; i < arr.Length; i++) if (arr[i] is Object e && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i);
							v = copy;
						}
						f.SetValue(d, v);
					}
				d.Cloned();
			}
			foreach (GameObject g in Tree(root))
				if (g.activeInHierarchy) foreach (Component c in g.m_Components.ToArray()) if (g.activeInHierarchy) Activate(c);
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			map[src] = go;
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			foreach (Component c in src.m_Components)
			{
				Component d = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (d != go.transform) { d.m_GO = go; go.m_Components.Add(d); }
				map[c] = d;
				sources.Add(c);
			}
			foreach (Transform child in src.transform.m_Children) Copy(child.m_GO, go.transform, map, sources);
			return go;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal double m_Until;
		internal bool m_Done;
	}
	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }

	public static class Time
	{
		public static float deltaTime, time;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape, P, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> s_Queued = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
	}
}
