// Stand-in for the fading plug-in: a coroutine moving a material's alpha over time with an easing curve.
using System.Collections;
using UnityEngine;

public enum EaseType { linear, easeInOut, punch }

public class Fade
{
	public static readonly Fade use = new Fade();

	public IEnumerator Alpha (Material material, float start, float end, float seconds, EaseType easeType = EaseType.linear)
	{
		for (float t = 0; ; t += Time.deltaTime / seconds) {
			if (t > 1) t = 1;
			var c = material.color;
			c.a = Mathf.Clamp01(start + (end - start) * Ease(t, easeType));
			material.color = c;
			if (t >= 1) yield break;
			yield return null;
		}
	}

	static float Ease (float t, EaseType type)
	{
		switch (type) {
		case EaseType.easeInOut: return t * t * (3 - 2 * t);
		// Overshoots and settles at the end in a few damped swings.
		case EaseType.punch: return t >= 1 ? 1 : 1 - Mathf.Pow(1 - t, 3) * Mathf.Cos(t * Mathf.PI * 4);
		default: return t;
		}
	}
}
