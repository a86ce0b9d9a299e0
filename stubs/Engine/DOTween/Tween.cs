// Stand-in for DOTween 1.x (DG.Tweening.Tween, Tweener, Sequence): delay, loops, ease, relative values and OnComplete over elapsed time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal float delay;
		internal bool isIndependentUpdate;
		internal bool isRelative;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool nested;
		internal bool killed;
		internal bool completed;
		bool started;
		float elapsed;
		float delayElapsed;

		internal abstract void Startup();

		internal abstract void Apply(float eased);

		internal float FullDuration()
		{
			return loops < 0 ? float.PositiveInfinity : duration * loops;
		}

		internal void Step(float deltaTime)
		{
			if (delayElapsed < delay)
			{
				delayElapsed += deltaTime;
				if (delayElapsed < delay)
				{
					return;
				}
				Goto(delayElapsed - delay);
				return;
			}
			Goto(elapsed + deltaTime);
		}

		// Puts the tween at a time past its delay (all loops counted); at the end it completes and calls OnComplete.
		internal void Goto(float time)
		{
			if (completed)
			{
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
			}
			float full = FullDuration();
			bool done = time >= full;
			elapsed = done ? full : time;
			int loop = done ? loops - 1 : (duration > 0f ? (int)(elapsed / duration) : 0);
			float inLoop = done ? duration : elapsed - loop * duration;
			float position = duration > 0f ? inLoop / duration : 1f;
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
			{
				position = 1f - position;
			}
			Apply(Evaluate(ease, position));
			if (done)
			{
				completed = true;
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
			case Ease.InQuad:
				return t * t;
			case Ease.OutQuad:
				return -t * (t - 2f);
			case Ease.OutCubic:
				t -= 1f;
				return t * t * t + 1f;
			default:
				return t;
			}
		}
	}

	public class Tweener : Tween
	{
		Action startup;
		Action<float> apply;

		internal override void Startup()
		{
			if (startup != null)
			{
				startup();
			}
		}

		internal override void Apply(float eased)
		{
			apply(eased);
		}

		// The start value is read when the tween starts (after its delay); a relative end value is added to it then.
		internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			Tweener t = new Tweener();
			T from = default(T);
			T to = endValue;
			t.target = target;
			t.duration = duration;
			t.startup = () =>
			{
				from = getter();
				to = t.isRelative ? add(from, endValue) : endValue;
			};
			t.apply = k => setter(lerp(from, to, k));
			return DOTween.Add(t);
		}

		internal static Tweener Make(object target, float duration, Action startup, Action<float> apply)
		{
			Tweener t = new Tweener();
			t.target = target;
			t.duration = duration;
			t.startup = startup;
			t.apply = apply;
			return DOTween.Add(t);
		}

		internal static float Lerp(float a, float b, float k)
		{
			return a + (b - a) * k;
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float k)
		{
			return a + (b - a) * k;
		}
	}

	// Children run at the time they were placed (Append: after everything so far; Join: with the one placed before); the Sequence's own
	// update settings rule theirs.
	public sealed class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastStart;

		internal Sequence()
		{
			ease = Ease.Linear;
		}

		internal void Place(Tween tween, float at)
		{
			tween.nested = true;
			children.Add(tween);
			starts.Add(at);
			lastStart = at;
			duration = Math.Max(duration, at + tween.delay + tween.FullDuration());
		}

		internal float LastStart
		{
			get { return lastStart; }
		}

		internal override void Startup()
		{
		}

		internal override void Apply(float eased)
		{
			float time = eased * duration;
			for (int i = 0; i < children.Count; i++)
			{
				Tween child = children[i];
				float local = time - starts[i] - child.delay;
				if (local >= 0f && !child.completed)
				{
					child.Goto(local);
				}
			}
		}
	}
}
