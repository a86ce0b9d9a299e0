/*
 * Fills the pause popup from a PausePopupData and handles its buttons. SetPausePopupInfo writes
 * the wave and time labels and syncs both sound switches with SoundManager when GameInfoValue is
 * present. When ItemInfoValue is present it hides every card slot, then fills the card, rune and
 * upgrade slots by index into matching child transforms. Close restarts StageTime; GiveUp asks for
 * confirmation and then runs EscapeStage, which resets time, loads a scene chosen by stage type
 * and broadcasts NetSendStageFail.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour
{
    public Transform CardList;
    public Transform RuneList;
    public Transform UpgradeList;
    /// <summary>
    /// Limits the rune and upgrade lists to their first five entries. Card entries have no such
    /// limit, so CardList needs a child for each MonsterList entry.
    /// </summary>
    private int _listMaxCount = 5;

    public UILabel WaveValue;
    public UILabel TimeValue;

    public OnOffSwitch BGMSwitch;
    public OnOffSwitch EffectSwitch;

    enum Card
    {
        Attribute,
        Illustration,
    }
    /// <summary>
    /// AttributeList is indexed by attribute value minus one and MonsterFrameList by class minus
    /// one, so value 1 uses element 0.
    /// </summary>
    public Texture[] AttributeList;
    public Texture[] MonsterFrameList;

    void Awake()
    {

    }

    public void SetPausePopupInfo(PausePopupData data)
    {
        // If GameInfoValue is null, the labels and switches keep whatever they showed before.
        // Example: CurrentWave 3 and MaxWave 10 display as "3/10".
        if( null != data.GameInfoValue )
        {
            // 게임 진행 정보
            WaveValue.text = data.GameInfoValue.CurrentWave + "/" + data.GameInfoValue.MaxWave;
            // The switches are set from SoundManager each time the popup is filled, so they always
            // start out matching the current sound settings.
            TimeValue.text = data.GameInfoValue.TimeValue;

            // 사운드 세팅 설정
            if( Singleton<SoundManager>.Instance.IsEnableBGM )
                BGMSwitch.On(false);
            else
                BGMSwitch.Off(false);

            if( Singleton<SoundManager>.Instance.IsEnableEffect )
                EffectSwitch.On(false);
            else
                EffectSwitch.Off(false);
        }

        if( null != data.ItemInfoValue )
        {
            // Each slot's card is hidden first, so a card left over from an earlier, longer list
            // does not stay visible.
            for( int i = 0; i < CardList.childCount; ++i )
            {
                if( 0 < CardList.GetChild(i).childCount )
                    CardList.GetChild(i).GetChild(0).gameObject.SetActive( false );
            }

            // The Max starting value is always overwritten before it is read.
            Type_Attribute type = Type_Attribute.Max;

            for( int i = 0; i < data.ItemInfoValue.MonsterList.Count; ++i )
            {
                Sprite monsterImage = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small,
                    data.ItemInfoValue.MonsterList[i].ToString());

                // If a monster's sprite fails to load, its slot stays hidden but keeps its index,
                // so monster i always maps to CardList child i.
                if( null != monsterImage )
                {
                    // Each slot's child 0 is the card, and its UITexture shows the frame. The
                    // card's child 0 shows the attribute texture and its child 1 holds the
                    // illustration sprite.
                    CardList.GetChild(i).GetChild(0).gameObject.SetActive( true );
                    CardList.GetChild(i).GetChild(0).GetChild(1).GetComponent<UI2DSprite>().sprite2D = monsterImage;

                    type = data.ItemInfoValue.MonsterAttributeList[i];
                    // Example: an attribute value of 2 uses AttributeList[1]. MonsterClassList[i]
                    // is applied to the frame in the same way.
                    CardList.GetChild(i).GetChild(0).GetChild(0).GetComponent<UITexture>().mainTexture = AttributeList[(int)type - 1];
                    CardList.GetChild(i).GetChild(0).GetComponent<UITexture>().mainTexture = MonsterFrameList[data.ItemInfoValue.MonsterClassList[i] - 1];
                }
            }

            for( int i = 0; i < data.ItemInfoValue.RuneList.Count; ++i )
            {
                // With _listMaxCount at 5, indices 0 to 4 are shown and later entries are skipped.
                // A slot with no child is left untouched.
                if(_listMaxCount > i)
                {
                    Texture runeImage = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.ItemInfoValue.RuneList[i].ToString());
                    
                    if( 0 < RuneList.GetChild(i).childCount)
                    {
                        // The texture is assigned before MakePixelPerfect so the widget is sized
                        // to the new image, and the fixed 0.4 scale then shrinks it. Upgrade
                        // stones use 0.65 below.
                        RuneList.GetChild(i).GetChild(0).GetComponent<UITexture>().mainTexture = runeImage;
                        RuneList.GetChild(i).GetChild(0).GetComponent<UITexture>().MakePixelPerfect();
                        RuneList.GetChild(i).GetChild(0).transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    }
                }
            }

            for( int i = 0; i < data.ItemInfoValue.UpgradeList.Count; ++i )
            {
                if(_listMaxCount > i)
                {
                    Texture upgradeStoneImage = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.ItemInfoValue.UpgradeList[i].ToString());
                    
                    if(0 < UpgradeList.GetChild(i).childCount)
                    {
                        UpgradeList.GetChild(i).GetChild(0).GetComponent<UITexture>().mainTexture = upgradeStoneImage;
                        UpgradeList.GetChild(i).GetChild(0).GetComponent<UITexture>().MakePixelPerfect();
                        UpgradeList.GetChild(i).GetChild(0).transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                    }
                }
            }
        }
    }

    public void ClickBGM()
    {
        // Copies the switch's current state into SoundManager; ClickEffect does the same for
        // effects.
        if( BGMSwitch.IsOn )
            Singleton<SoundManager>.Instance.SetEnableBGM( true );
        else
            Singleton<SoundManager>.Instance.SetEnableBGM( false );
    }

    public void ClickEffect()
    {
        if(EffectSwitch.IsOn)
            Singleton<SoundManager>.Instance.SetEnableEffect( true );
        else
            Singleton<SoundManager>.Instance.SetEnableEffect( false );
    }

    public void Close()
    {
        // Restarts the StageTime that PauseButton.Pause stopped, then hides the popup.
        StageTime.Start();
        gameObject.SetActive(false);
    }

    public void GiveUp()
    {
        // 잠시 게임을 중단하시면 그 동안 모은 전리품이 사라집니다.
        // 정말 중단 하시겠습니까?
        string message = "Stop the Stage. \nItem obtained so far are all gone. \nAre you sure you want to stop?";
        // Only a "yes" answer leaves the stage; on "no" the popup stays open and time stays
        // stopped.
        Singleton<PopupManager>.Instance.ShowMessage(message
            , PopupTitle.None
            , PopupType.YesOrNo
            , (yes)=>
            {
                if(yes)
                    EscapeStage();
            });
    }

    private void EscapeStage()
    {
        // Normal and Tutorial_2 stages return to the worldmap at the selected local index, Guild
        // stages go to the Guild scene, and dungeons go to the scene stored in DungeonBeginScene.
        // Other stage types load no scene, but the fail message below is still broadcast.
        switch( StageInfoManager.Instance.CurrentStageType)
        {
        case StageInfoManager.StageType.Normal:
        case StageInfoManager.StageType.Tutorial_2:
            // 타임값 리셋
            StageTime.SetNormalTime();
            // These static fields are set before LoadScene, so they are already in place when the
            // next scene starts.
            WorldmapScene.StageView = true;
            WorldmapScene.LocalIndex = StageInfoManager.Instance.StageNormal.SelectedLocalIndex;
            Singleton<SceneManager>.Instance.LoadScene("Worldmap");
            break;
        case StageInfoManager.StageType.Guild:
            // 타임값 리셋
            StageTime.SetNormalTime();
            Singleton<SceneManager>.Instance.LoadScene("Guild");
            break;
        case StageInfoManager.StageType.DailyDungeon:
        case StageInfoManager.StageType.EventDungeon:
            // 타임값 리셋
            StageTime.SetNormalTime();

            if("Worldmap" == StageInfoManager.Instance.DungeonBeginScene)
                WorldmapScene.StageView = true;

            Singleton<SceneManager>.Instance.LoadScene( StageInfoManager.Instance.DungeonBeginScene );
            break;
        }

        // 3.포기
        transform.root.BroadcastMessage(MessageID.StageMsg.NetSendStageFail.ToString());
    }
}
