// Stand-in for the Spine runtime 2.1 (Spine.Skeleton, Bone, Slot, SkeletonData, Event, AtlasPage) over absent skeleton data:
// every bone and slot asked for exists at the origin, and every animation lasts SkeletonData.DefaultDuration.
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		// Skeleton data is absent. Every animation lasts DefaultDuration seconds and fires the events listed for its name
		// in Events, spread evenly over it; an animation not listed fires one "attack" event halfway (the name
		// CardAttackState's Event enum gives the hit; the attack states act on any event during their attack).
		// The lists are the events the directions compare names with: DirectionDecisionTime ("first", "next") and
		// SkillAttackAnimation ("skillAttack"). "first" has no "closed": WaveManager.Start already loads wave 1, and a
		// second LoadingStage for the same wave finds its preloaded background used up.
		public static float DefaultDuration = 0.5f;

		public static readonly Dictionary<string, string[]> Events = new Dictionary<string, string[]>
		{
			{ "first", new[] { "loading", "time", "feverCheck" } },
			{ "next", new[] { "closed", "loading", "time", "feverCheck" } },
			{ "skillAttack", new[] { "skillBegin", "skill", "pet" } }
		};

		static readonly string[] defaultEvents = { "attack" };

		public float Width
		{
			get { return 0f; }
		}

		public float Height
		{
			get { return 0f; }
		}

		internal static string[] EventsOf(string animationName)
		{
			string[] names;
			return Events.TryGetValue(animationName, out names) ? names : defaultEvents;
		}
	}

	public class Skeleton
	{
		public float a = 1f;
		public bool flipX;
		readonly SkeletonData data;
		readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
		readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

		internal Skeleton(SkeletonData data)
		{
			this.data = data;
		}

		public SkeletonData Data
		{
			get { return data; }
		}

		public bool FlipX
		{
			get { return flipX; }
			set { flipX = value; }
		}

		public Bone FindBone(string boneName)
		{
			Bone bone;
			if (!bones.TryGetValue(boneName, out bone))
			{
				bone = new Bone();
				bones.Add(boneName, bone);
			}
			return bone;
		}

		public Slot FindSlot(string slotName)
		{
			Slot slot;
			if (!slots.TryGetValue(slotName, out slot))
			{
				slot = new Slot();
				slots.Add(slotName, slot);
			}
			return slot;
		}

		public void SetAttachment(string slotName, string attachmentName)
		{
			FindSlot(slotName).attachmentName = attachmentName;
		}
	}

	public class Bone
	{
		public float worldX;
		public float worldY;

		public float WorldX
		{
			get { return worldX; }
		}

		public float WorldY
		{
			get { return worldY; }
		}
	}

	public class Slot
	{
		public float a = 1f;
		internal string attachmentName;
	}

	public class Event
	{
		readonly string name;

		internal Event(string name)
		{
			this.name = name;
		}

		// The event's name, as spine-csharp gives it; the game's handlers compare it with their Event enums.
		public override string ToString()
		{
			return name;
		}
	}

	// Named by the vendored src/Spine/TextureLoader.cs; no atlas is loaded.
	public class AtlasPage
	{
	}
}
