// Stands in for UnityEngine's built-in components (Animation, Renderer, ParticleSystem, Collider, ...) and attributes; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		internal bool m_Playing;
		public float length { get { return 1f; } }
	}

	// Placeholder clips: any name plays and lasts 1 s of game time divided by its speed.
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		List<string> m_Queue = new List<string>();
		/// <summary>
		/// An unknown name creates a new state in this stub, whereas Unity returns null for a clip
		/// the Animation lacks.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play(string name)
		{
			Stop();
			AnimationState s = this[name];
			s.time = 0f;
			s.m_Playing = true;
			return true;
		}
		/// <summary>
		/// Switches at once with no blend, unlike Unity, which fades over time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public AnimationState PlayQueued(string name)
		{
			if (isPlaying) m_Queue.Add(name); else Play(name);
			return this[name];
		}
		public void Rewind(string name) { this[name].time = 0f; }
		public void Stop() { m_Queue.Clear(); foreach (AnimationState s in m_States.Values) s.m_Playing = false; }
		public bool IsPlaying(string name) { AnimationState s; return m_States.TryGetValue(name, out s) && s.m_Playing; }
		public bool isPlaying { get { foreach (AnimationState s in m_States.Values) if (s.m_Playing) return true; return false; } }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
		void Update()
		{
			foreach (AnimationState s in m_States.Values)
				if (s.m_Playing && (s.time += Time.deltaTime * Math.Abs(s.speed)) >= s.length) s.m_Playing = false;
			if (m_Queue.Count > 0 && !isPlaying)
			{
				List<string> rest = m_Queue.GetRange(1, m_Queue.Count - 1);
				Play(m_Queue[0]);
				m_Queue = rest;
			}
		}
		internal override void Cloned()
		{
			Dictionary<string, AnimationState> states = m_States;
			m_States = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values) m_States[s.name] = new AnimationState { name = s.name, speed = s.speed, time = s.time, m_Playing = s.m_Playing };
			m_Queue = new List<string>(m_Queue);
		}
	}

	public enum TextureFormat { RGBA32 }
	public class Texture2D : Object
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
	}
	public sealed class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Material(Shader shader) { }
		/// <summary>
		/// Both setters ignore their arguments here, whereas Unity sets the material property.
		/// </summary>
		public void SetTexture(string name, Texture2D value) { }
		public void SetFloat(string name, float value) { }
	}
	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component
	{
	}
	public class BoxCollider : Collider
	{
	}
	public class AudioLowPassFilter : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}
}
