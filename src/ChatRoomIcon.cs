/*
 * Draws one chat room entry in the room list and handles taps on it. SetData stores the ChatRoom
 * and fills in the illustration, name, attribute, job, grade background and vacancy marker;
 * SetDataOnly only stores it. Tapping a room that is not Red asks for confirmation. On yes, the
 * icon broadcasts a change request from the scene root, and SuccessChangeRoom later marks this
 * icon active or inactive by comparing indexes. The box collider works as the tap lock: it stays
 * off for the active room and for three seconds after a full room is tapped.
 */
using UnityEngine;
using System.Collections;

public class ChatRoomIcon : MonoBehaviour {
    /// <summary>
    /// Every handler reads this, so SetData or SetDataOnly must run before PrintCard, a tap or
    /// SuccessChangeRoom.
    /// </summary>
    private ChatRoom Data;

    public UI2DSprite illust;
    public UILabel _name;

    public GameObject activeTag;
    public UITexture bgAttribute;
    public UITexture attributeIcon;
    public UITexture jobIcon;

    public Texture grade1bgTexture;
    public Texture grade2bgTexture;
    public Texture grade3bgTexture;
    public Texture grade4bgTexture;
    public Texture grade5bgTexture;

    public Texture attributeIconFire;
    public Texture attributeIconWater;
    public Texture attributeIconWind;
    public Texture attributeIconLight;
    public Texture attributeIconDark;

    public Texture jobSlash;
    public Texture jobBlow;
    public Texture jobBow;
    public Texture jobGun;
    public Texture jobCure;
    public Texture jobMagic;
    public Texture jobPierce;

    public UITexture vacancyGauge;
    public UITexture vacancyGreen;
    public UITexture vacancyBlue;
    public UITexture vacancyRed;

    public ChatRoomIcon() { }

    // 아이콘 리스트 전체 데이타 불러오기
    public void SetData(ChatRoom data) {
        Data = data;
        PrintCard();
    }

    // 아이콘 리스트 데이타 불러오기 (카드만)
    public void SetDataOnly(ChatRoom data) {
        Data = data;
    }


    void PrintCard() {

        // The square card illustration is looked up using the room index as its resource key.
        illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square, Data.ChatRoomIndex.ToString());

        _name.text = Data.RoomName;

        // The active room shows its tag and loses its collider so it can't be picked again; only
        // SuccessChangeRoom switches these back.
        if(Data.isActiveRoom) {
            activeTag.SetActive(true);
            GetComponent<BoxCollider>().enabled = false;
        }

        // A value matched by no case in this switch or the next two leaves the texture already on
        // the widget.
        switch(Data.RoomAttribute) {
            case Type_Attribute.Fire:
                attributeIcon.mainTexture = attributeIconFire;
                break;
            case Type_Attribute.Water:
                attributeIcon.mainTexture = attributeIconWater;
                break;
            case Type_Attribute.Wind:
                attributeIcon.mainTexture = attributeIconWind;
                break;
            case Type_Attribute.Light:
                attributeIcon.mainTexture = attributeIconLight;
                break;
            case Type_Attribute.Dark:
                attributeIcon.mainTexture = attributeIconDark;
                break;
        }

        switch(Data.RoomJob) {
            case Type_Job.Impact:
                jobIcon.mainTexture = jobBlow;
                break;
            case Type_Job.Bow:
                jobIcon.mainTexture = jobBow;
                break;
            case Type_Job.Pierce:
                jobIcon.mainTexture = jobPierce;
                break;
            case Type_Job.Healer:
                jobIcon.mainTexture = jobCure;
                break;
            case Type_Job.Magic:
                jobIcon.mainTexture = jobMagic;
                break;
            case Type_Job.Gun:
                jobIcon.mainTexture = jobGun;
                break;
            case Type_Job.Slash:
                jobIcon.mainTexture = jobSlash;
                break;
        }

        // Grades 1 to 5 pick a background; any other grade, such as 0, keeps the current one.
        switch(Data.grade) {
            case 1:
                bgAttribute.mainTexture = grade1bgTexture;
                break;
            case 2:
                bgAttribute.mainTexture = grade2bgTexture;
                break;
            case 3:
                bgAttribute.mainTexture = grade3bgTexture;
                break;
            case 4:
                bgAttribute.mainTexture = grade4bgTexture;
                break;
            case 5:
                bgAttribute.mainTexture = grade5bgTexture;
                break;
        }

        // Each case only turns its marker on, so a marker shown by an earlier SetData on this icon
        // stays visible.
        switch(Data.RoomVacancy) {
            case RoomVacancyStat.Green:
                vacancyGreen.gameObject.SetActive(true);
                break;

            case RoomVacancyStat.Yellow:
                vacancyBlue.gameObject.SetActive(true);
                break;

            case RoomVacancyStat.Red:
                vacancyRed.gameObject.SetActive(true);
                break;
        }
    }

    void OnClick() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Red rooms can't be joined, so only the other states lead to the confirmation popup,
        // whose answer goes to confirmedRoomChange.
        if(Data.RoomVacancy != RoomVacancyStat.Red) {
            Singleton<PopupManager>.Instance.ShowMessage("Do you change chat room?", PopupTitle.None, PopupType.YesOrNo, confirmedRoomChange, null);
        }
        else {
            Singleton<PopupManager>.Instance.ShowMessage("Can't join this room. Please select another chat room.", PopupTitle.None, PopupType.Toast, null, null);
            // Blocks repeated taps on the full room for three seconds.
            StartCoroutine("chatIconColliderTimer");
        }

    }

    IEnumerator chatIconColliderTimer() {
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(3.0f);
        GetComponent<BoxCollider>().enabled = true;
    }


    void confirmedRoomChange(bool yes) {
        if(yes) {
            // The request goes out from the root so any receiver in the hierarchy may handle it;
            // this icon doesn't change until SuccessChangeRoom arrives.
            base.transform.root.BroadcastMessage(MessageID.ChatRoomMsg.RequestChangeChatRoom.ToString(), Data.ChatRoomIndex);
        }
    }

    // 채팅룸 인덱스를 받으면 현재 아이콘이 어느아이콘인지 판단하고 만약 선택한 채팅룸과 같은 인덱스일때 현재 활성화 룸아이콘 타입이 되는 함수
    void SuccessChangeRoom(int currentActiveRoomIndex) {
        // Each icon that receives the new active index compares it with its own. The match shows a
        // toast, locks itself and shows its tag; every other icon hides its tag, accepts taps
        // again and clears its active flag. For example, switching to room 3 activates icon 3 and
        // frees the icon that was active before.
        if(currentActiveRoomIndex == Data.ChatRoomIndex) {
            Singleton<PopupManager>.Instance.ShowMessage("Chat room changed.", PopupTitle.None, PopupType.Toast, null, new object[0]);
            GetComponent<BoxCollider>().enabled = false;
            activeTag.SetActive(true);
            Data.isActiveRoom = true;
        }
        else {
            if(activeTag.activeInHierarchy) {
                activeTag.SetActive(false);
            }
            GetComponent<BoxCollider>().enabled = true;
            Data.isActiveRoom = false;
        }
    }
}
