// Stands in for UnityEngine's audio (AudioSource, AudioClip): no device, what is played is recorded; written from the game's callers.
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Each clip lasts 1 s unless length is assigned, while in Unity length is read-only and
		/// comes from the audio data.
		/// </summary>
		public float length = 1f;
		public AudioClip() { }
	}


	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool m_Playing;
		float m_StartedAt;
		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time - m_StartedAt < clip.length); } }
		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_StartedAt = Time.time;
			Record(clip, loop ? "loop" : "one-shot");
		}
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) Record(clip, "one-shot"); }
		void Record(AudioClip c, string kind)
		{
			StandIn.Record("sound: " + c.name + " " + kind + " vol " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
