/*
 * Switches visuals between skill mode (On shown) and card mode (Off shown). A tap acts only in
 * card mode: it broadcasts OnSkill and ShowMonsterSlot and plays the mode-change sound.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    public GameObject On;
    public GameObject Off;

    void Start()
    {
    }

    void OnSkill()
    {
        On.SetActive( true );
        Off.SetActive( false );
    }

    void OnCard()
    {         
        On.SetActive( false );
        Off.SetActive( true );
    }

    public void OnSkillButton()
    {
        if( Off.activeSelf )
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.OnSkill.ToString());
            transform.root.BroadcastMessage(MessageID.StageMsg.ShowMonsterSlot.ToString());

            Singleton<SoundManager>.Instance.PlayUIFX( SoundManager.FX.FX_Mode_Change );
        }
    }
}
