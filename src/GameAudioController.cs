/*
 * Holds the game's clips and, after Awake, two looping sources: one for music and one for the
 * game-over timer. Static methods reach it through Instance. Short effects go through
 * AudioManager.Manager, so both components must have woken before any clip is played.
 */
using UnityEngine;

public class GameAudioController : MonoBehaviour
{
	public static GameAudioController Instance;

	public AudioClip StandardUIClick, BackUIClick, HighScoreSting, ShopUpgrade, MenuBack, MenuForward, CardWhoosh, CardFlipPop,
		Dodge, CarSkid, MenuBongoTry, WaterSplash, GameOverTimer, Music;

	AudioSource m_Music, m_Timer;

	void Awake()
	{
		Instance = this;
		m_Music = gameObject.AddComponent<AudioSource>();
		m_Music.loop = true;
		m_Timer = gameObject.AddComponent<AudioSource>();
		m_Timer.loop = true;
	}

	static void Play(AudioClip clip)
	{
		AudioManager.Manager.PlaySound(clip);
	}

	public static void PlayStandardUIClick() { Play(Instance.StandardUIClick); }
	public static void PlayBackUIClick() { Play(Instance.BackUIClick); }
	public static void PlayHighScoreSting() { Play(Instance.HighScoreSting); }
	public static void PlayShopUpgrade() { Play(Instance.ShopUpgrade); }
	public static void PlayMenuBack() { Play(Instance.MenuBack); }
	public static void PlayMenuForward() { Play(Instance.MenuForward); }
	public static void PlayCardWhoosh() { Play(Instance.CardWhoosh); }
	public static void PlayCardFlipPop() { Play(Instance.CardFlipPop); }
	public static void PlayDodge() { Play(Instance.Dodge); }
	public static void PlayCarSkid() { Play(Instance.CarSkid); }

	public static void ResumeMusic()
	{
		// Starts the music only when it is not muted and not already playing, assigning the clip
		// each time.
		if (!AudioManager.MusicMuted && !Instance.m_Music.isPlaying)
		{
			Instance.m_Music.clip = Instance.Music;
			Instance.m_Music.Play();
		}
	}

	public static void PauseMusic()
	{
		Instance.m_Music.Pause();
	}

	/// <summary>
	/// Changes only the music source, not the effects or the timer.
	/// </summary>
	public static void SetVolume(float volume)
	{
		Instance.m_Music.volume = volume;
	}

	public static void PlayGameOverTimer()
	{
		Instance.m_Timer.clip = Instance.GameOverTimer;
		Instance.m_Timer.Play();
	}

	public static void StopGameOverTimer()
	{
		Instance.m_Timer.Stop();
	}
}
