// Stand-in for UnityEngine's animation and particle data (Animator, AnimationClip, AnimationInfo, ParticleSystem): no clips or particles exist;
// an Animator fires the AnimationEvents its clips held (clipEvents, "seconds@Function", set by a prefab table) once each after it is enabled.
namespace UnityEngine
{
	public sealed class Animator : MonoBehaviour
	{
		public string[] clipEvents = new string[0];
		float playing;

		public void SetTrigger(string name)
		{
		}

		void OnEnable()
		{
			playing = 0f;
		}

		void Update()
		{
			float last = playing;
			playing += Time.deltaTime;
			foreach (string clipEvent in clipEvents)
			{
				string[] parts = clipEvent.Split('@');
				float at = float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
				if (at > last && at <= playing)
				{
					SendMessage(parts[1], SendMessageOptions.DontRequireReceiver);
				}
			}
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
