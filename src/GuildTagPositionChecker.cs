/*
 * Drives a recycled list of guild cards: it finds "UI Root" at Awake and passes it to each card.
 * Every frame it makes each card check its position so cards can move to new rows while scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildTagPositionChecker : MonoBehaviour 
{
	public GameObject UIRoot;
	public List<GuildTagPrefab> targetObjs;
	public GameObject resultPanel;
	public GameObject searchPanel;

	void Awake()
	{
		UIRoot = GameObject.Find("UI Root");
		for(int i = 0; i < targetObjs.Count; i++)
		{
			targetObjs[i].UIRoot = UIRoot;
		}
	}

	void Update()
	{
		for(int i = 0; i < targetObjs.Count; i++)
		{
			targetObjs[i].PositionChecker();
		}
	}

	public void Touched_BackButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		resultPanel.SetActive(false);
		searchPanel.SetActive(true);
	}

	void OnDisable()
	{
		// Restores the scroll panel's clip offset and local position to fixed starting values.
		GetComponent<UIPanel>().clipOffset = Vector2.zero;
		transform.localPosition = new Vector3(-26.79f, 215.1f, 0f);
	}

}
