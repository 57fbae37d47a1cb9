using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves a target to a destination along a curve: a quadratic Bezier whose control point lies off
/// the straight line by curvature times its length. The destination is read on every update, so
/// the target follows it if it moves.
/// </summary>
public static class CurvedPathAnimation
{
	public static Tween Animate(Transform target, Transform destination, float duration, TweenCallback onComplete, float curvature, Ease ease)
	{
		Vector3 start = target.position;
		float progress = 0f;
		return DOTween.To(() => progress, value =>
			{
				progress = value;
				Vector3 end = destination.position;
				Vector3 line = end - start;
				Vector3 control = (start + end) * 0.5f + new Vector3(-line.y, line.x, 0f) * curvature;
				float rest = 1f - value;
				target.position = start * (rest * rest) + control * (2f * rest * value) + end * (value * value);
			}, 1f, duration)
			.SetEase(ease)
			.SetTarget(target)
			.OnComplete(onComplete);
	}
}
