// Stand-in for the third-party UI tween package: UITweener and its position, scale, rotation and
// alpha tweens, moving their values over simulated time once played.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the tweens: once played it waits its delay, then moves its factor over its duration.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut }
	public enum Style { Once, PingPong }

	public float delay;
	public float duration = 1;
	public Method method;
	public Style style;
	/// <summary>
	/// Called when a Once tween reaches its end.
	/// </summary>
	public Action onFinished;
	float factor;
	int direction;
	double startTime;

	public void PlayForward() => Play(1);
	public void PlayReverse() => Play(-1);

	public void ResetAndPlayForward()
	{
		factor = 0;
		Sample(0);
		Play(1);
	}

	void Play(int newDirection)
	{
		direction = newDirection;
		startTime = Engine.Now + delay;
	}

	void Update()
	{
		if (direction == 0 || !Engine.Due(startTime)) return;
		factor += direction * Time.deltaTime / duration;
		bool ended = factor >= 1 || factor <= 0;
		if (ended && style == Style.PingPong)
		{
			factor = factor >= 1 ? 2 - factor : -factor;
			direction = -direction;
			ended = false;
		}
		factor = Math.Clamp(factor, 0, 1);
		Sample(method == Method.EaseOut ? 1 - (1 - factor) * (1 - factor) : factor);
		if (ended)
		{
			direction = 0;
			onFinished?.Invoke();
		}
	}

	protected abstract void Sample(float f);

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float f) =>
		new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localPosition = Lerp(from, to, f);
}

public class TweenScale : UITweener
{
	public Vector3 from, to = Vector3.one;
	protected override void Sample(float f) => transform.localScale = Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localEulerAngles = Lerp(from, to, f);
}

/// <summary>
/// Fades the alpha of the object's Graphic.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		Graphic graphic = GetComponent<Graphic>();
		Color color = graphic.color;
		color.a = from + (to - from) * f;
		graphic.color = color;
	}

	/// <summary>
	/// Fades the object from its alpha now to alpha over duration.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = go.GetComponent<Graphic>().color.a;
		tween.to = alpha;
		tween.duration = duration;
		tween.ResetAndPlayForward();
		return tween;
	}
}
