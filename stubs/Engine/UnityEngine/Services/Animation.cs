// Stand-in for UnityEngine's animation and particle data (Animator, AnimationClip, AnimationInfo, ParticleSystem): no clips or particles exist.
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		public void SetTrigger(string name)
		{
		}
	}

	public sealed class AnimationClip : Object
	{
	}

	public struct AnimationInfo
	{
	}

	public sealed class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;

		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}
}
