/*
 * Adds itself to AnimationSpeedController.AnimationPauseList while enabled. It sets every state of
 * its Animation to zero speed to pause, GameData.TutorialSpeed for tutorials, or
 * GameData.UpdateTimeMultiplier otherwise.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour
{
	void OnEnable()
	{
		AnimationSpeedController.AnimationPauseList.Add(this);
	}

	void OnDisable()
	{
		AnimationSpeedController.AnimationPauseList.Remove(this);
	}

	void SetSpeed(float speed)
	{
		foreach (AnimationState state in GetComponent<Animation>())
			state.speed = speed;
	}

	public void PauseAnimations() { SetSpeed(0f); }
	public void ResumeAnimations() { SetSpeed(GameData.UpdateTimeMultiplier); }
	public void SlowMoAnimations() { SetSpeed(GameData.UpdateTimeMultiplier); }
	public void UpdateTutorialSpeed() { SetSpeed(GameData.TutorialSpeed); }
	public void UpdateNormalSpeed() { SetSpeed(GameData.UpdateTimeMultiplier); }
}
