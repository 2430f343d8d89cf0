// Stand-in for NGUI's UITweener, TweenScale, TweenPosition and TweenAlpha, as Bike Blast's scripts use them:
// a tween eases from `from` to `to` over `duration` seconds of game time in Update, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut, BackOut }

	public Method method = Method.Linear;
	public float duration = 1f;

	float m_Factor;
	bool m_Forward = true;

	public void Reset()
	{
		m_Factor = m_Forward ? 0f : 1f;
	}

	public void Play(bool forward)
	{
		m_Forward = forward;
		enabled = true;
	}

	protected void Update()
	{
		m_Factor += (duration > 0f ? Time.deltaTime / duration : 1f) * (m_Forward ? 1f : -1f);
		bool done = m_Forward ? m_Factor >= 1f : m_Factor <= 0f;
		if (done)
			m_Factor = m_Forward ? 1f : 0f;
		float t = m_Factor;
		if (method == Method.EaseInOut)
			t = t * t * (3f - 2f * t);
		else if (method == Method.BackOut)
			t = 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f);
		Apply(t);
		if (done)
			enabled = false;
	}

	protected abstract void Apply(float t);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.m_Forward = true;
		tween.m_Factor = 0f;
		tween.enabled = true;
		return tween;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a * (1f - t) + b * t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float t)
	{
		transform.localScale = Lerp(from, to, t);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float t)
	{
		transform.localPosition = Lerp(from, to, t);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;

	/// <summary>
	/// Sets the alpha on a tk2d sprite and text mesh on the same object, where NGUI's TweenAlpha
	/// drives the alpha of an NGUI widget or panel.
	/// </summary>
	protected override void Apply(float t)
	{
		value = from + (to - from) * t;
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		tk2dTextMesh text = GetComponent<tk2dTextMesh>();
		if (sprite != null)
		{
			Color c = sprite.color;
			c.a = value;
			sprite.color = c;
		}
		if (text != null)
		{
			Color c = text.color;
			c.a = value;
			text.color = c;
		}
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		// Starts from the last value this tween applied (1 at first), not from the sprite's
		// current alpha as NGUI does.
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}
}
