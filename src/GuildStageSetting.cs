/*
 * Loads images for the SpriteRenderers under this object from stage-image resources, then adds
 * animation components chosen by each sprite's name. Load runs once. It first calls
 * StageBackgroundManager.Load. SetSpriteRenderer then walks the hierarchy and groups renderers by
 * resource path. ChangeImage fetches sprites for those paths and assigns them. AddAnimationScript
 * reads the sprite names that were just assigned, so these three calls must stay in this order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildStageSetting : MonoBehaviour
{
	public Type_StageTime Time
	{
		get;
		set;
	}

	/// <summary>
	/// Guards Load, so Start and an explicit call can't both build the renderer map or add scripts
	/// twice.
	/// </summary>
	private bool _loaded = false;
	/// <summary>
	/// Maps each resource path to every renderer whose name produces it, so renderers sharing a
	/// name share one load.
	/// </summary>
	private Dictionary<string, List<SpriteRenderer> > _loadSpriteList = new Dictionary<string, List<SpriteRenderer> >();
	private string _groundImagePath = "09_guild/02_ground/";
	private string _skyImagePath = "09_guild/04_sky/";

	private void Start()
	{
		Load();
	}

	public void Load()
	{
		if(false == _loaded)
		{
			StageBackgroundManager.Instance.Load();

			SetSpriteRenderer(transform);
			ChangeImage(Time);

			AddAnimationScript(transform);

			_loaded = true;
		}
	}


	/// <summary>
	/// Depth-first walk that registers a child only after its own subtree. The root transform is
	/// never registered, since only children are inspected. A name containing "sky" maps under the
	/// sky folder and any other name under the ground folder; for example, a renderer named
	/// "sky_cloud" gives "09_guild/04_sky/sky_cloud".
	/// </summary>
	private void SetSpriteRenderer(Transform parent)
	{
		if(0 == parent.childCount)
			return;

		for(int i = 0; i < parent.childCount; ++i)
		{
			SetSpriteRenderer(parent.GetChild(i));

			SpriteRenderer sprite = parent.GetChild(i).GetComponent<SpriteRenderer>();
			if(null != sprite)
			{
				string path = _groundImagePath;

				if(0 <= sprite.name.IndexOf("sky"))
					path = _skyImagePath;

				path += sprite.name;

				List<SpriteRenderer> spriteList = null;
				if(false == _loadSpriteList.TryGetValue(path, out spriteList))
				{
					spriteList = new List<SpriteRenderer>();
					_loadSpriteList.Add(path, spriteList);
				}

				spriteList.Add(sprite);
			}
		}
	}

	/// <summary>
	/// Requests every mapped path in one batch. Paths that come back with a null sprite are retried
	/// in a second batch, using the morning path from ResourcePathManager or the bare renderer name
	/// when that path is empty.
	/// </summary>
	private void ChangeImage(Type_StageTime time)
	{
		List<string> list = new List<string>(_loadSpriteList.Keys);
		List<string> loadList = new List<string>();
		Dictionary<string, List<SpriteRenderer> > fallbackSpriteList = new Dictionary<string, List<SpriteRenderer> >();

		Dictionary<string, Sprite> spriteList = null;
		Singleton<ResourceManager>.Instance.GetSpriteList(ResourceType.Sprite.StageImage, list,
			out spriteList);

		if(null != spriteList)
		{
			List<SpriteRenderer> findSpriteRenderer = null;
			foreach(var iter in spriteList)
			{
				if(_loadSpriteList.TryGetValue(iter.Key, out findSpriteRenderer))
				{
					Sprite sprite = iter.Value;

					if(null != sprite)
					{
						for(int i = 0; i < findSpriteRenderer.Count; ++i)
							findSpriteRenderer[i].sprite = sprite;
					}
					else
					{
						// Only the first renderer's name is looked up, which is enough because
						// every renderer in a group has the same name.
						string path = ResourcePathManager.Instance.GetPath(findSpriteRenderer[0].name, Type_StageTime.Morning);
						if(string.Empty == path)
							path = findSpriteRenderer[0].name;

						loadList.Add(path);
						// Uses indexer assignment rather than Add, so two groups that fall back to
						// one path keep the later group instead of throwing.
						fallbackSpriteList[path] = findSpriteRenderer;
					}
				}
			}
		}

		// Second batch. A path that still yields no sprite leaves its renderers' sprites
		// unchanged.
		spriteList = null;
		Singleton<ResourceManager>.Instance.GetSpriteList(ResourceType.Sprite.StageImage, loadList,
			out spriteList);

		if(null != spriteList)
		{
			List<SpriteRenderer> findSpriteRenderer = null;
			foreach(var iter in spriteList)
			{
				if(fallbackSpriteList.TryGetValue(iter.Key, out findSpriteRenderer))
				{
					Sprite sprite = iter.Value;

					if(null != sprite)
					{
						for(int i = 0; i < findSpriteRenderer.Count; ++i)
							findSpriteRenderer[i].sprite = sprite;
					}
				}
			}
		}
	}

	/// <summary>
	/// Single-sprite form of the fallback lookup: tries the morning path, else the name itself. It
	/// logs a warning and returns null when nothing loads, and an empty name returns null without
	/// any lookup.
	/// </summary>
	private Sprite GetMorningObject(string name)
	{
		Sprite sprite = null;
		if(string.Empty != name)
		{
			string path = ResourcePathManager.Instance.GetPath(name, Type_StageTime.Morning);
			if(string.Empty == path)
				path = name;

			sprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.StageImage, path);

			if(null == sprite)
				Debug.LogWarning( " None:" + name);
		}

		return sprite;
	}

	/// <summary>
	/// Same depth-first walk as SetSpriteRenderer, but keyed by the assigned sprite's asset name,
	/// so it needs ChangeImage to have run. The existing-component checks add each animation type
	/// at most once per object.
	/// </summary>
	private void AddAnimationScript(Transform parent)
	{
		if(0 == parent.childCount )
			return;

		for(int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			AddAnimationScript(child);

			SpriteRenderer sprite = child.GetComponent<SpriteRenderer>();
			if(null != sprite && null != sprite.sprite)
			{
				List<StageBackgroundManager.AniDataBase> list = StageBackgroundManager.Instance.GetAnimationData(sprite.sprite.name);
				if(null != list)
				{
					for(int j = 0; j < list.Count; ++j)
					{
						switch(list[j].Type)
						{
							case StageBackgroundManager.Type.Sprite:
								if(null == child.gameObject.GetComponent<StageAutoSpriteAnimation>())
								{
									// Relies on an entry's Type matching its runtime class,
									// because the explicit cast throws otherwise.
									StageBackgroundManager.AniDataSprite data = (StageBackgroundManager.AniDataSprite)list[j];
									StageAutoSpriteAnimation script = child.gameObject.AddComponent<StageAutoSpriteAnimation>();
									script.StageTime = Type_StageTime.Morning;
									script.AnimationCount = data.Count;
									script.Delay = data.Delay;
									script.Pingpong = data.Pingpong;
									script.StartPos = data.StartPos;
									script.IsRandom = data.IsRandom;
								}
							break;

							case StageBackgroundManager.Type.Rotate:
								if(null == child.gameObject.GetComponent<StageRotateAnimation>())
								{
									StageBackgroundManager.AniDataRotate data = (StageBackgroundManager.AniDataRotate)list[j];
									StageRotateAnimation script = child.gameObject.AddComponent<StageRotateAnimation>();
									script.RotationValue = data.RotationValue;
								}
							break;

							case StageBackgroundManager.Type.Blink:
								if(null == child.gameObject.GetComponent<StageBlinkAnimation>())
								{
									StageBackgroundManager.AniDataBlink data = (StageBackgroundManager.AniDataBlink)list[j];
									StageBlinkAnimation script = child.gameObject.AddComponent<StageBlinkAnimation>();
									script.AlphaFrom = data.AlphaFrom;
									script.AlphaTo = data.AlphaTo;
									script.Duration = data.Duration;
									script.Delay = data.Delay;
									script.IsRandom = data.IsRandom;
								}
							break;
						}
					}
				}
			}
		}
	}
}
