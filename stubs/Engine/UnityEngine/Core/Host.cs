// Stand-in for what the Unity player does around the scripts: the scene and prefab tables, the frame loop, hooks for the Player and tests.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
		public static string ResourcesFolder;
		internal static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		public static bool QuitRequested { get; set; }

		public static GameObject[] Roots
		{
			get { return Loop.roots.ToArray(); }
		}

		public static void Reset()
		{
			Loop.Reset();
			Action drop;
			while (posted.TryDequeue(out drop))
			{
			}
			QuitRequested = false;
		}

		public static void Step(float deltaTime)
		{
			Loop.Step(deltaTime);
		}

		public static void Run(float seconds, bool realTime)
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			// Every frame advances by exactly 1/targetFrameRate (30 when unset), whatever the real
			// time taken, unlike Unity, where deltaTime is measured.
			float frame = 1f / fps;
			int frames = (int)Math.Ceiling(seconds * fps - 0.001);
			Stopwatch clock = Stopwatch.StartNew();
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step(frame);
				if (realTime)
				{
					int ahead = (int)((i + 1) * frame * 1000 - clock.ElapsedMilliseconds);
					if (ahead > 0)
					{
						Thread.Sleep(ahead);
					}
				}
			}
		}

		public static void Post(Action action)
		{
			posted.Enqueue(action);
		}
	}
}
