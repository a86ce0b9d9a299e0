// Stand-in for DOTween 1.x (DG.Tweening.Core: DOGetter, DOSetter, DOTweenComponent): the hidden runner that updates the tweens each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	internal class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update();
		}

		void OnDestroy()
		{
			DOTween.Clear(this);
		}
	}
}
