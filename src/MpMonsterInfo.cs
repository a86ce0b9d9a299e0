/*
 * Writes the current MP and the monster count into their labels.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class MpMonsterInfo : MonoBehaviour
{
    public UILabel Mp;
    public UILabel MonsterCount;
    
    
    public void UpdateMp(int value)
    {
        Mp.text = value.ToString();
    }

    private void SetMonsterCount(int count)
    {
        // A count of 3 shows "x3".
        MonsterCount.text = "x" + count.ToString();
    }
}
