// Replacement for the LeanTween tweening library: the tweens the game starts (move, scale, alpha,
// text alpha, colour) with their ease, repeat count and completion callback. Tweens advance every
// frame with scaled time; one keeps running while its object is inactive, and one whose object is
// destroyed is dropped. Shake and punch swing about the start and end where they began.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeOutQuint,
	easeInOutQuint,
	easeInOutQuart,
	easeSpring,
	easeShake,
	punch
}

public class LTDescr
{
	internal GameObject m_Target;
	internal float m_Time;
	internal float m_Elapsed;
	internal int m_Repeat = 1;
	internal LeanTweenType m_Ease = LeanTweenType.linear;
	internal Action<float> m_Apply;
	internal Action m_OnComplete;

	public LTDescr setEase(LeanTweenType ease)
	{
		m_Ease = ease;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		m_OnComplete = onComplete;
		return this;
	}

	public LTDescr setRepeat(int repeat)
	{
		m_Repeat = repeat;
		return this;
	}

	internal float Ease(float t)
	{
		switch (m_Ease)
		{
			case LeanTweenType.easeInQuad:
				return t * t;
			case LeanTweenType.easeOutQuint:
				return 1f - Pow(1f - t, 5);
			case LeanTweenType.easeInOutQuint:
				return t < 0.5f ? 16f * Pow(t, 5) : 1f - Pow(2f - 2f * t, 5) / 2f;
			case LeanTweenType.easeInOutQuart:
				return t < 0.5f ? 8f * Pow(t, 4) : 1f - Pow(2f - 2f * t, 4) / 2f;
			case LeanTweenType.easeSpring:
				return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * (1f - t) * (1f - t);
			case LeanTweenType.easeShake:
				return Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
			case LeanTweenType.punch:
				return Mathf.Sin(t * Mathf.PI * 3f) * (1f - t);
			default:
				return t;
		}
	}

	static float Pow(float x, int n)
	{
		float result = 1f;
		for (int i = 0; i < n; i++)
			result *= x;
		return result;
	}
}

public static class LeanTween
{
	static List<LTDescr> s_Tweens = new List<LTDescr>();

	internal static void Reset()
	{
		s_Tweens.Clear();
	}

	static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		LTDescr tween = new LTDescr();
		tween.m_Target = target;
		tween.m_Time = time;
		tween.m_Apply = apply;
		s_Tweens.Add(tween);
		return tween;
	}

	internal static void Tick(float deltaTime)
	{
		foreach (LTDescr tween in s_Tweens.ToArray())
		{
			if (tween.m_Target == null)
			{
				s_Tweens.Remove(tween);
				continue;
			}
			tween.m_Elapsed += deltaTime;
			float ratio = tween.m_Time <= 0f ? 1f : Mathf.Min(tween.m_Elapsed / tween.m_Time, 1f);
			tween.m_Apply(tween.Ease(ratio));
			if (ratio < 1f)
				continue;
			// A count of 0 or -1 plays the tween once here, since the count is decremented before
			// this test (-1 becomes -2, which is not above 0). LeanTween instead repeats a tween
			// given -1 without end.
			if (--tween.m_Repeat > 0)
			{
				tween.m_Elapsed = 0f;
				continue;
			}
			s_Tweens.Remove(tween);
			if (tween.m_OnComplete == null)
				continue;
			try
			{
				tween.m_OnComplete();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.position.x;
		return Add(gameObject, time, e => t.position = new Vector3(Lerp(from, to, e), t.position.y, t.position.z));
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.position.y;
		return Add(gameObject, time, e => t.position = new Vector3(t.position.x, Lerp(from, to, e), t.position.z));
	}

	public static LTDescr moveX(RectTransform rectTransform, float to, float time)
	{
		float from = rectTransform.anchoredPosition.x;
		return Add(rectTransform.gameObject, time, e => rectTransform.anchoredPosition = new Vector2(Lerp(from, to, e), rectTransform.anchoredPosition.y));
	}

	public static LTDescr moveY(RectTransform rectTransform, float to, float time)
	{
		float from = rectTransform.anchoredPosition.y;
		return Add(rectTransform.gameObject, time, e => rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, Lerp(from, to, e)));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = t.localScale;
		return Add(gameObject, time, e => t.localScale = from + (to - from) * e);
	}

	/// <summary>
	/// The alpha of the object's SpriteRenderer.
	/// </summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
		float from = renderer != null ? renderer.color.a : to;
		return Add(gameObject, time, e =>
		{
			if (renderer != null)
				renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, Lerp(from, to, e));
		});
	}

	/// <summary>
	/// The alpha of the UI graphic (Image or Text) on the object.
	/// </summary>
	public static LTDescr alpha(RectTransform rectTransform, float to, float time)
	{
		return GraphicAlpha(rectTransform.GetComponent<Graphic>(), rectTransform.gameObject, to, time);
	}

	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
	{
		return GraphicAlpha(rectTransform.GetComponent<Text>(), rectTransform.gameObject, to, time);
	}

	static LTDescr GraphicAlpha(Graphic graphic, GameObject gameObject, float to, float time)
	{
		float from = graphic != null ? graphic.color.a : to;
		return Add(gameObject, time, e =>
		{
			if (graphic != null)
				graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, Lerp(from, to, e));
		});
	}

	/// <summary>
	/// The colour of the object's SpriteRenderer.
	/// </summary>
	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
		Color from = renderer != null ? renderer.color : to;
		return Add(gameObject, time, e =>
		{
			if (renderer != null)
				renderer.color = Color.Lerp(from, to, e);
		});
	}
}
