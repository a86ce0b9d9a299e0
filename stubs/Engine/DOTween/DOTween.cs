// Stand-in for DOTween 1.x (DG.Tweening.DOTween and its enums): creates tweens and runs them each frame on a hidden DOTweenComponent.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InQuad,
		OutQuad,
		OutCubic
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum PathType
	{
		Linear
	}

	public enum PathMode
	{
		Full3D
	}

	public enum LogBehaviour
	{
		ErrorsOnly
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			Run();
		}

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return Tweener.Make<float>(null, () => startValue, setter, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Tweener.Make<Vector3>(null, getter, setter, endValue, duration, Tweener.Lerp, (a, b) => a + b);
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		// Sends every running tween of the target to its end, calling its OnComplete; infinite loops can't complete.
		public static int Complete(object target, bool withCallbacks = false)
		{
			if (target == null)
			{
				return 0;
			}
			int count = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.killed && !t.nested && t.loops >= 0 && ReferenceEquals(t.target, target))
				{
					t.killed = true;
					t.Goto(t.FullDuration());
					count++;
				}
			}
			return count;
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			Run();
			tweens.Add(tween);
			return tween;
		}

		static void Run()
		{
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
		}

		// Safe mode as DOTween has it: a tween whose target is destroyed, or whose setter or callback throws, is killed.
		internal static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				UnityEngine.Object unityTarget = t.target as UnityEngine.Object;
				if (t.killed || t.nested || (!ReferenceEquals(unityTarget, null) && unityTarget == null))
				{
					tweens.Remove(t);
					continue;
				}
				try
				{
					t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					t.killed = true;
				}
				if (t.killed || t.completed)
				{
					tweens.Remove(t);
				}
			}
		}

		internal static void Clear(DOTweenComponent component)
		{
			if (ReferenceEquals(component, runner))
			{
				tweens.Clear();
				runner = null;
			}
		}
	}
}
