using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tips are shown in a random order with no repeats, cycling after the last one.
/// </summary>
public class LoginTip : MonoBehaviour 
{
	public UILabel TipLabel;

	List<int> _tipIndexList = new List<int>();
	int _currentIndex;

	List<string> _tipList;

	void Awake()
	{
		TipLabel = GetComponent<UILabel>();
		TipLabel.text = string.Empty;
	}

	public void ClickTip()
	{
		// Nothing happens until SetTipList has run.
		if((object)_tipList != null)
		{
			TipLabel.text = _tipList[_tipIndexList[_currentIndex]];
			
			_currentIndex++;
			
			if(_tipIndexList.Count <= _currentIndex)
			{
				_currentIndex = 0;
			}
		}
	}

	/// <summary>
	/// Each random index is kept only once, and the loop ends when every index is present. An empty
	/// list is ignored, and a later call keeps the indexes already drawn.
	/// </summary>
	void SetTipList(List<string> tipList)
	{
		if(tipList.Count == 0) return;

		_tipList = tipList;

		bool rewrite = false;

		while(true)
		{
			int ran = Random.Range(0,_tipList.Count);

			rewrite = true;
			
			for(int i = 0; i < _tipIndexList.Count; i++)
			{
				if(_tipIndexList[i] == ran)
				{
					rewrite = false;
					break;
				}
			}

			if(rewrite) _tipIndexList.Add (ran);

			
			if(_tipIndexList.Count == _tipList.Count)
			{
				break;
			}
		}

		ClickTip();
	}
}
