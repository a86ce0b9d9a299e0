/*
 * Shows loading tips one after another in a shuffled order. Each tip texture loads on first use
 * and is kept in a cache list of 18 slots. SetTipList builds a random permutation of the slot
 * indices and shows the first tip; each Click then shows the next one and wraps to the start.
 * Start must run before SetTipList, because the permutation size comes from the cache list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingTip : MonoBehaviour
{
    public UITexture TipImage;
    private int _currentIndex = 0;
    private List<Texture> _tipList = new List<Texture>();
    private List<int> _tipIndexList = new List<int>();
    private readonly int MAX_COUNT = 18;

	// Use this for initialization
	void Start ()
    {
        // The cache is filled with nulls, so its Count is 18 and entries can be assigned by index
        // later.
        for (int i = 0; i < MAX_COUNT; i++)
            _tipList.Add(null);
	}

    public void Click()
    {
		if (_tipList != null) 
        {
            // Click needs a filled _tipIndexList; while it is empty, this indexing throws an
            // ArgumentOutOfRangeException.
            int tipIndex = _tipIndexList[_currentIndex];

            Texture tipTexture = _tipList[tipIndex];
            if (null == tipTexture)
            {
                // Texture names count from one, so index 0 loads "Tip1".
                tipTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "Tip" + (tipIndex + 1));
                _tipList[tipIndex] = tipTexture;
            }

            TipImage.mainTexture = tipTexture;

			_currentIndex ++;
			// Wraps to the start of the same permutation; no new shuffle is made.
			if (_tipIndexList.Count <= _currentIndex)
                _currentIndex = 0;
		}
    }

    void SetTipList()
    {
        bool rand = false;
        int index;
        while (true)
        {
            // Integer Random.Range excludes its maximum, giving 0 to 17. Repeated draws are
            // discarded until each of the 18 indices appears exactly once.
            index = UnityEngine.Random.Range(0, _tipList.Count);
            rand = true;
            for (int i = 0; i < _tipIndexList.Count; i++)
            {
                if (_tipIndexList[i] == index)
                {
                    rand = false;
                    break;
                }
            }
            if (rand)
                _tipIndexList.Add(index);

            if (_tipIndexList.Count == _tipList.Count)
                break;
        }

        Click();
    }
}
