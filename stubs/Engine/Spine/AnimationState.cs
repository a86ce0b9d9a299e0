// Stand-in for the Spine runtime 2.1 (Spine.AnimationState, TrackEntry, AnimationStateData): tracks of queued animations that fire their events and End over time.
using System.Collections.Generic;
using System.Text;

namespace Spine
{
	public class AnimationStateData
	{
		public float DefaultMix { get; set; }
	}

	public class TrackEntry
	{
		internal string name;
		internal bool loop;
		internal float delay;
		internal float time;
		internal float endTime;
		internal TrackEntry next;
		internal bool ended;

		public override string ToString()
		{
			return name;
		}
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);

		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

		public event StartEndDelegate End;

		public event EventDelegate Event;

		readonly AnimationStateData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		internal AnimationState(AnimationStateData data)
		{
			this.data = data;
		}

		// Replaces the track's animation and drops what was queued after it; the replaced one gets End.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		// Queues after the last animation of the track; a delay of 0 or less counts from that one's end, less the mix time.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			TrackEntry last = Current(trackIndex);
			if (last == null)
			{
				tracks[trackIndex] = entry;
				return entry;
			}
			while (last.next != null)
			{
				last = last.next;
			}
			last.next = entry;
			entry.delay = delay > 0f ? delay : delay + last.endTime - data.DefaultMix;
			return entry;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				ClearTrack(i);
			}
		}

		// The animation names of the tracks, as spine-csharp writes them; End and Event handlers read it to know which animation it was.
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			foreach (TrackEntry entry in tracks)
			{
				if (entry == null)
				{
					continue;
				}
				if (buffer.Length > 0)
				{
					buffer.Append(", ");
				}
				buffer.Append(entry.ToString());
			}
			return buffer.Length == 0 ? "<none>" : buffer.ToString();
		}

		// Moves every track on: fires the events passed, starts the queued animation when its delay is reached,
		// and ends a non-looping animation at its end when nothing is queued.
		internal void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null)
				{
					continue;
				}
				float lastTime = current.time;
				current.time += delta;
				while (Fire(i, current, lastTime))
				{
					TrackEntry next = current.next;
					if (next == null)
					{
						if (!current.loop && current.time >= current.endTime)
						{
							ClearTrack(i);
						}
						break;
					}
					if (current.time < next.delay)
					{
						break;
					}
					next.time = current.time - next.delay;
					SetCurrent(i, next);
					if (tracks[i] != next)
					{
						break;
					}
					current = next;
					lastTime = 0f;
				}
			}
		}

		// Fires the events between lastTime and the entry's time, every loop for a looping one;
		// false when a handler replaced or cleared the animation.
		bool Fire(int trackIndex, TrackEntry entry, float lastTime)
		{
			string[] names = SkeletonData.EventsOf(entry.name);
			float duration = entry.endTime;
			float time = entry.loop ? entry.time : System.Math.Min(entry.time, duration);
			if (duration <= 0f)
			{
				return true;
			}
			for (float loopStart = (float)System.Math.Floor(lastTime / duration) * duration; loopStart <= time; loopStart += duration)
			{
				for (int k = 0; k < names.Length; k++)
				{
					float at = loopStart + duration * (k + 1) / (names.Length + 1);
					if (at > lastTime && at <= time)
					{
						if (Event != null)
						{
							Event(this, trackIndex, new Event(names[k]));
						}
						if (Current(trackIndex) != entry)
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		TrackEntry NewEntry(string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry();
			entry.name = animationName;
			entry.loop = loop;
			entry.endTime = SkeletonData.DefaultDuration;
			return entry;
		}

		TrackEntry Current(int trackIndex)
		{
			while (tracks.Count <= trackIndex)
			{
				tracks.Add(null);
			}
			return tracks[trackIndex];
		}

		void SetCurrent(int trackIndex, TrackEntry entry)
		{
			TrackEntry current = Current(trackIndex);
			if (current != null)
			{
				EndEntry(trackIndex, current);
			}
			tracks[trackIndex] = entry;
		}

		void ClearTrack(int trackIndex)
		{
			TrackEntry current = Current(trackIndex);
			if (current == null)
			{
				return;
			}
			EndEntry(trackIndex, current);
			if (tracks[trackIndex] == current)
			{
				tracks[trackIndex] = null;
			}
		}

		// End fires once per animation, while it is still the track's current one.
		void EndEntry(int trackIndex, TrackEntry entry)
		{
			if (entry.ended)
			{
				return;
			}
			entry.ended = true;
			if (End != null)
			{
				End(this, trackIndex);
			}
		}
	}
}
