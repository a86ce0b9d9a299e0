// Stand-in for DOTween 1.x (DG.Tweening: TweenSettingsExtensions, TweenExtensions, ShortcutExtensions): settings, sequences and the shortcuts the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
		{
			t.isRelative = isRelative;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Place(t, s.duration);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Place(t, s.LastStart);
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static float Duration(this Tween t, bool includeLoops = true)
		{
			return includeLoops ? t.FullDuration() : t.duration;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Make<Vector3>(target, () => target.position, x => target.position = x, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, false, 0, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, false, 1, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Make<Vector3>(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, true, 0, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, true, 1, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Make<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Tweener.Make<Color>(target, () => target.color, x => target.color = x, endValue, duration,
				(a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k),
				(a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
		}

		// Moves the world position along the straight segments from where the transform stands through the path points, at an even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathType, pathMode, resolution and gizmoColor are ignored here, so the path is
			// always made of straight segments. DOTween itself bends a CatmullRom path into a
			// curve.
			Vector3[] points = new Vector3[path.Length + 1];
			float[] lengths = new float[path.Length];
			float total = 0f;
			Array.Copy(path, 0, points, 1, path.Length);
			return Tweener.Make(target, duration, () =>
			{
				points[0] = target.position;
				total = 0f;
				for (int i = 0; i < lengths.Length; i++)
				{
					lengths[i] = Vector3.Distance(points[i], points[i + 1]);
					total += lengths[i];
				}
			}, k =>
			{
				float left = k * total;
				int i = 0;
				while (i < lengths.Length - 1 && left > lengths[i])
				{
					left -= lengths[i];
					i++;
				}
				target.position = lengths.Length == 0 ? points[0] : Tweener.Lerp(points[i], points[i + 1], lengths[i] > 0f ? left / lengths[i] : 1f);
			});
		}

		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10)
		{
			// strength.z has no effect here because the offsets move only x and y. DOTween shakes
			// a transform on z as well when given a Vector3 strength.
			return Shake(target, target, duration, strength, vibrato, 90f);
		}

		public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f)
		{
			return Shake(target, target.transform, duration, new Vector3(strength, strength, 0f), vibrato, randomness);
		}

		static Tweener Axis(Transform target, bool local, int axis, float endValue, float duration)
		{
			return Tweener.Make<float>(target, () =>
			{
				Vector3 p = local ? target.localPosition : target.position;
				return axis == 0 ? p.x : p.y;
			}, x =>
			{
				Vector3 p = local ? target.localPosition : target.position;
				if (axis == 0)
				{
					p.x = x;
				}
				else
				{
					p.y = x;
				}
				if (local)
				{
					target.localPosition = p;
				}
				else
				{
					target.position = p;
				}
			}, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		// vibrato shakes a second on the x/y plane, each turning back from the last by 180 degrees give or take randomness
		// and shrinking to nothing; the local position starts and ends where it was.
		static Tweener Shake(object owner, Transform target, float duration, Vector3 strength, int vibrato, float randomness)
		{
			int count = Math.Max(2, (int)(vibrato * duration));
			Vector3[] offsets = new Vector3[count + 1];
			Vector3 origin = Vector3.zero;
			Tweener t = Tweener.Make(owner, duration, () =>
			{
				origin = target.localPosition;
				double angle = UnityEngine.Random.Range(0f, 360f);
				for (int i = 1; i < count; i++)
				{
					float size = 1f - (float)(i - 1) / count;
					offsets[i] = new Vector3(strength.x * size * (float)Math.Cos(angle * Math.PI / 180.0), strength.y * size * (float)Math.Sin(angle * Math.PI / 180.0), 0f);
					angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
				}
			}, k =>
			{
				float at = k * count;
				int i = Math.Min((int)at, count - 1);
				target.localPosition = origin + Tweener.Lerp(offsets[i], offsets[i + 1], at - i);
			});
			t.ease = Ease.Linear;
			return t;
		}
	}
}
