/*
 * Runs a timed reward spring. Start asks the server how many seconds remain, and springTimer
 * counts them down, marking the spring charged and showing TouchIcon at zero. A charged touch in
 * Wait requests the reward, blocks touches and starts a rapid sound loop; the reply stores the
 * gains and sets Touched1, and AnimationOffTimer then switches to the second animation. sendData
 * returns to Wait, opens the reward popup and clears the charge, while an uncharged touch shows
 * the time left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MysterySpringManager : MonoBehaviour
{
    public enum SpringState
    {
        Wait,
        Touched1,
        been
    }

    public GameObject rewardPopupPrefab;
    public GameObject UIRoot;
    public GameObject animWait;
    public Transform waitAnim;
    public GameObject anim1;
    public GameObject anim2;
    public GameObject animBeen;
    public GameObject TouchIcon;
    public Collider Collider;
    public SpringState state; 

    GameObject temp;


    bool chargedSpring = false;
    /// <summary>
    /// Seconds since the last accepted touch; starting at 2 lets the first touch pass both
    /// cool-downs once Update has added any time.
    /// </summary>
    float animationTimer = 2f;
    int chargeRemainTime = 0;
    /// <summary>
    /// True while a reward request awaits its reply; it blocks duplicate requests and holds
    /// AnimationOffTimer in its wait loop.
    /// </summary>
    bool _getItems = false;

    /// <summary>
    /// Gains from the last reward reply, handed to the popup by sendData.
    /// </summary>
    SpringRewardData springData;


    GameObject tempObj;

    Coroutine _fxBackCoroutine;
    Coroutine _fxTouchedCoroutine;
    Coroutine _animationTimerCoroutine;

  

    void Start()
    {
        PacketGetSpringRemainSeconds packet = new PacketGetSpringRemainSeconds();
        Singleton<NetworkManager>.Instance.SendPacket(packet, RemainTimeCheck);
        _fxBackCoroutine = StartCoroutine(LoopBackFx());
    }

    void OnDisable()
    {
        if (null != _fxBackCoroutine)
        {
            StopCoroutine(_fxBackCoroutine);
        }
        if (null != _fxTouchedCoroutine)
        {
            StopCoroutine(_fxTouchedCoroutine);
        }
        if (null != _animationTimerCoroutine)
        {
            StopCoroutine(_animationTimerCoroutine);
        }

        if(null != Singleton<SoundManager>.Instance)
        {
            Singleton<SoundManager>.Instance.StopUIFx();
        }
    }
    void RemainTimeCheck(PacketBase packet)
    {         
        PacketGetSpringRemainSeconds recvPacket = (PacketGetSpringRemainSeconds)packet;
        if(recvPacket.Recv.Result == 0)
        {
            chargeRemainTime = recvPacket.Recv.SpringRemainSeconds;
            // Only Result 0 starts the countdown; on any other result the spring stays uncharged.
            StartCoroutine("springTimer");
        }
    }


    IEnumerator springTimer()
    {
        while(true)
        {
            // Checks before decrementing and waits one second per pass, so a start of 3 reaches
            // zero after three waits.
            if (chargeRemainTime == 0)
            {
                chargedSpring = true;
                TouchIcon.SetActive(true);
                break;
            }
            else if (chargeRemainTime > 0  && TouchIcon.activeInHierarchy)
            {
                TouchIcon.SetActive(false);
            }
            chargeRemainTime = chargeRemainTime - 1;
            yield return new WaitForSeconds(1f);
        }
    }


    void Update()
    {
        animationTimer += Time.deltaTime;
    }

    public void Touched_Spring()
    {
        // The click sound plays on every touch, even one that the cool-down rejects.
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Crystal_Click);
        if (chargedSpring)
        {
            if (animationTimer > 2f)
            {
                Anim_Spring();
                animationTimer = 0f;
            }
            if (TouchIcon.activeInHierarchy)
            {
                TouchIcon.SetActive(false);
            }
        }
        else
        {
            if(animationTimer > 1f)
            {
               StartCoroutine("BeenAnim", 1f);
               animationTimer = 0f;
               // Splits the remaining seconds into zero-padded parts, e.g. 3725 gives hour 1,
               // minute (3725-3600)/60 = 2 and second 3725-3720 = 5, shown as 01, 02, 05.
               int hour = chargeRemainTime / 3600;
               string hoursString = hour.ToString("00");

               int minute = (chargeRemainTime - (hour * 3600)) / 60;
               string minuteString = minute.ToString("00");

               int second = chargeRemainTime - ((hour * 3600) + (minute * 60));
               string secondString = second.ToString("00");
               Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.MysterySpring_NotYetAvailable, null, hoursString, minuteString, secondString);
            }
           
        }
    }

    public void Anim_Spring()
    {
        switch (state)
        {
            case SpringState.Wait:
                {
                    GetItems();
                    // Touches stay blocked until sendData or a failed reply re-enables the
                    // collider.
                    Collider.enabled = false;
                    // The loop first plays 1.3 seconds after the touch, then every 0.15 seconds
                    // until Touched1 or a failed reply stops it.
                    _fxTouchedCoroutine = StartCoroutine(LoopTouchedFx(1.3f));
                    _animationTimerCoroutine = StartCoroutine(AnimationOffTimer());
                }
                break;
            case SpringState.Touched1:
                {
                    anim1.SetActive(false);
                    anim2.SetActive(true);
                    // Each LoopTouchedFx run stores its successor's handle in the field, so this
                    // call stops the newest run.
                    StopCoroutine(_fxTouchedCoroutine);
                }
                break;
            case SpringState.been:
                break;
        }
    }

    void StartCoinSound()
    {
    }

    IEnumerator AnimationOffTimer()
    {
        yield return new WaitForSeconds(3f);
        // Waits for a late reply before moving on.
        while (state == SpringState.Wait && _getItems)
        {
            yield return null;
        }
        // The reply failed: stop the touched sound loop and allow touches again.
        if (state == SpringState.Wait)
        {
            StopCoroutine(_fxTouchedCoroutine);
            Collider.enabled = true;
            yield break;
        }
        // Reached once the reply has set Touched1, so this call swaps to the second animation.
        Anim_Spring();
    }

    private IEnumerator LoopBackFx()
    {
        yield return new WaitForSeconds(4f);
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Crystal_Normal);
        // Restarts itself every 4 seconds and stores the new handle, so OnDisable stops the newest
        // run.
        _fxBackCoroutine = StartCoroutine(LoopBackFx());
    }

    private IEnumerator LoopTouchedFx(float delay)
    {
        yield return new WaitForSeconds(delay);
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_spring_item);        
        _fxTouchedCoroutine = StartCoroutine(LoopTouchedFx(0.15f));
    }

    #region Receive Packet
    void GetItems()
    {
        if (_getItems)
        {
            return;
        }
        _getItems = true;

        PacketGetSpringReward packet = new PacketGetSpringReward();
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvSpringPacket, true);

    }

    void RecvSpringPacket(PacketBase packet)
    {
        PacketGetSpringReward recvPacket = (PacketGetSpringReward)packet;
        if (recvPacket.Recv.Result == 0)
        {
            springData = new SpringRewardData();
            // Each gain is the server's new total minus the local one, e.g. a server gold of 1500
            // against a local 1200 gives 300; the local totals are overwritten only after all four
            // differences are taken.
            springData.gp = recvPacket.Recv.UserGp - Singleton<UserManager>.Instance.UserData.Gp;
            springData.gold = (int)(recvPacket.Recv.UserGold - Singleton<UserManager>.Instance.UserData.Gold);
            springData.guildStuff = recvPacket.Recv.UserGuildStuff - Singleton<UserManager>.Instance.UserData.GuildStuff;
            springData.medal = recvPacket.Recv.UserMedal - Singleton<UserManager>.Instance.UserData.Medal;

            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
            Singleton<UserManager>.Instance.UserData.GuildStuff = recvPacket.Recv.UserGuildStuff;
            Singleton<UserManager>.Instance.UserData.Medal = recvPacket.Recv.UserMedal;

            state = SpringState.Touched1;
            animWait.SetActive(false);
            anim1.SetActive(true);
            if (recvPacket.Recv.Result == 0)
            {
                // The reply also carries the next charge time, which restarts the countdown;
                // chargedSpring stays true until sendData clears it.
                chargeRemainTime = recvPacket.Recv.SpringRemainSeconds;
                StartCoroutine("springTimer");
            }
        }
        else
        {
            
        }
         
        // Cleared on both success and failure, so AnimationOffTimer tells a failed reply (state
        // still Wait) from a successful one.
        _getItems = false;
    }
    IEnumerator BeenAnim(float time)
    {
        // Spawns the been animation under UIRoot, 55 units below the wait animation, and hides the
        // wait animation while it plays.
        GameObject temp = Instantiate(animBeen) as GameObject;
        temp.transform.parent = this.UIRoot.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(0, waitAnim.localPosition.y - 55, 0);
        animWait.SetActive(false);
        // Points the spawned child's RenderQueueModifier at this object's TargetWidget.
        this.GetComponent<RenderQueueModifierTargetChanger>().SetTargetWidget(temp.transform.GetChild(0).GetComponent<RenderQueueModifier>());
        yield return new WaitForSeconds(time);
        // The wait animation is restored only if the reward flow has not moved the state on in the
        // meantime.
        if (state == SpringState.Wait)
        {
            animWait.SetActive(true);
        }
        if (temp != null && temp.activeInHierarchy)
        {
            Destroy(temp);
            temp = null;
        }
    }

    #endregion Receive Packet
    public void sendData()
    {
        // Returns to the idle look and state, so the next charged touch starts a new request.
        state = SpringState.Wait;
        animWait.SetActive(true);
        if (anim2.activeInHierarchy)
        {
            anim2.SetActive(false);
        }
        
        tempObj = Instantiate(rewardPopupPrefab) as GameObject;
        tempObj.transform.parent = this.UIRoot.transform;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = new Vector3(-4f, 12.5f,0f);
        tempObj.SendMessage("ReceivedPresents", springData);
        chargedSpring = false;

        Collider.enabled = true;
    }
}
