/*
 * A singleton whose single AudioSource, created in Awake, plays clips as one-shots;
 * GameAudioController reads MusicMuted.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Manager;
	public static bool MusicMuted;

	AudioSource m_Source;

	void Awake()
	{
		Manager = this;
		m_Source = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		m_Source.PlayOneShot(clip);
	}
}
