/*
 * Plays a card reveal sequence on a panel: the panel drops in with a bounce, two doors open, and
 * then each card in the list given to SelectedAnimationListIs is shown one at a time.
 * CurrentPlayingAnimationIndex is the shared cursor. repeatStarter shows the card at that index
 * and then advances it. Each OpenTheDoor call opens the doors at index 0, shows the next card at a
 * later index, or, once past the end, destroys the panel and notifies the root. resultData must be
 * set before OpenTheDoor runs. The skip button appears from the second card on and jumps the
 * cursor to the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;


public class CustomAnimPanel : MonoBehaviour {

    /// <summary>
    /// Cards to reveal, in order. The list is assigned only by SelectedAnimationListIs and is read
    /// at CurrentPlayingAnimationIndex.
    /// </summary>
    List<ResultScoutCard> resultData;


    public GameObject bg;
    public GameObject doors;
    public GameObject leftDoor;
    public GameObject rightDoor;
    public BoxCollider doorCollider;
    public float doorAnimTime;
    public GameObject tagAnim;
    public GameObject starsAnim;
    public GameObject touchCollider;
    public GameObject skipButton;

    /// <summary>
    /// Illustration instance for the card now on show; repeatStarter destroys the previous one
    /// before it loads the next.
    /// </summary>
    GameObject CharacterIllustTransform;
    
    public int CurrentPlayingAnimationIndex { get; set; }

    /// <summary>
    /// Cleared once a later card is shown. When it is false, animationTrriger first resets the
    /// cursor and the touch collider.
    /// </summary>
    bool firstRun = true;

    void Start()
    {
        StartCoroutine("animationTrriger");
    }
    

    IEnumerator animationTrriger()
    {
        yield return new WaitForSeconds(.1f);
        if (!firstRun)
        {
            ResetObjs();
        }
        // Starts the panel 750 units up, so that the bounce tween below brings it down to y 0 over
        // one second.
        transform.localPosition = new Vector3(0, 750, 0);
        leftDoor.transform.localRotation = new Quaternion(0, 0, 0, 0);
        rightDoor.transform.localRotation = new Quaternion(0, 0, 0, 0);
        doorCollider.enabled = true;
        Hashtable hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.easeOutBounce);
        hash.Add("y", 0);
        hash.Add("time", 1);
        iTween.MoveTo(gameObject, hash); 
        if (skipButton.activeInHierarchy)
        {
            skipButton.SetActive(false);
        }
    }

    void ResetObjs()
    {
        StopAllCoroutines();
        if (touchCollider.activeInHierarchy)
        {
            touchCollider.SetActive(false);
        }
        CurrentPlayingAnimationIndex = 0;

    }

    /// <summary>
    /// Picks the background from the highest grade in the list. A maximum of 1 or 2 maps to grade3,
    /// 3 or 4 to grade4, and 5 to grade5. For grades 1, 2 and 5 the maximum is 5, giving grade5.
    /// Any other maximum, including 0 for an empty list, leaves the texture unchanged.
    /// </summary>
    public void SelectedAnimationListIs(List<ResultScoutCard> scoutCardList) //Animation input array by panel class.
    {
        resultData = scoutCardList;

        int grade = 0;
        for (int i = 0; i < scoutCardList.Count; i++)
        {
            if (scoutCardList[i].grade > grade)
            {
                grade = scoutCardList[i].grade;
            }
        }
        switch (grade)
        {
            case 1:
            case 2:{
                bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade3");
            }break;
            case 3:
            case 4:{
                bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade4");
            }break;
            case 5: {
                bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade5");
            }break;
        }
    }

    public void OpenTheDoor()
    {
        doorCollider.enabled = false;

        // While the index is still inside the list, the next card is shown. At index 0 the doors
        // are opened first, after stopping the drop-in tween still running on the panel.
        if (resultData.Count > CurrentPlayingAnimationIndex)
        {
            if (CurrentPlayingAnimationIndex > 0)
            {
                StartCoroutine("repeatStarter");
                firstRun = false;
                if (touchCollider.activeInHierarchy)
                    touchCollider.SetActive(false);
            }
            else
            {
                iTween.Stop(gameObject);
                StartCoroutine("DoorAnimation");
            }
        }
        else
        {
            Debug.Log(CurrentPlayingAnimationIndex + " index, anim end");
            // Unity defers Destroy to the end of the frame, so the root broadcasts below still
            // reach their targets.
            Destroy(gameObject);
            transform.root.BroadcastMessage("SpecialFunctionToggle", true);
            transform.root.BroadcastMessage("closeRoulette");
        }
    }

    IEnumerator DoorAnimation()
    {

        Hashtable hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.easeOutBounce);
        // Swings the doors to +66 and -66 degrees about Y. The 0.7 second wait before the first
        // card is fixed and does not follow doorAnimTime.
        hash.Add("y", 66);
        hash.Add("time", doorAnimTime);
        iTween.RotateTo(leftDoor, hash);
        hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.easeOutBounce);
        hash.Add("y", -66);
        hash.Add("time", doorAnimTime);
        iTween.RotateTo(rightDoor, hash);

        yield return new WaitForSeconds(0.7f);

        StartCoroutine("repeatStarter");

    }


    //-----------------------반복되는 연출들 -----------------------
    IEnumerator repeatStarter()
    {
        //----------------리셋----------------
        if (tagAnim.activeInHierarchy)
            tagAnim.SetActive(false);
        if (starsAnim.activeInHierarchy)
            starsAnim.SetActive(false);

        // The skip button fades in once, when the second card is shown; the first card reaches
        // here with index 0.
        if (CurrentPlayingAnimationIndex == 1)
            StartCoroutine("skipButtonOn");
        //----------------리셋----------------
        //----------------캐릭터 일러스트 연출 ----------------
        if (CharacterIllustTransform != null && CharacterIllustTransform.activeInHierarchy)
            Destroy(CharacterIllustTransform);

        GameObject tempTransform;
        // Loads the illustration for the current card, places it at local zero, parents it to the
        // panel, and then shrinks it from 300 down to 75 with an elastic ease.
        tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, resultData[CurrentPlayingAnimationIndex].cardIllustId);
        CharacterIllustTransform = tempTransform;
        CharacterIllustTransform.transform.localPosition = new Vector3(0, 0, 0); //위치 설정
        CharacterIllustTransform.transform.parent = gameObject.transform; //커스텀패널 이펙트에 놔준다.
        CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1);
        
       
        Hashtable hash = new Hashtable();
        hash.Add("scale", new Vector3(300, 300, 1));
        hash.Add("easetype", iTween.EaseType.easeOutElastic);
        hash.Add("time", 1.0f);
        iTween.ScaleFrom(CharacterIllustTransform, hash);
        // There are two 0.2 second waits, a further 0.5 for the NEW tag if flagged, and 0.5 before
        // the stars. A flagged card therefore waits about 1.4 seconds before it accepts touches,
        // and an unflagged one about 0.9.
        yield return new WaitForSeconds(0.2f); //시간차 연출

        yield return new WaitForSeconds(0.2f);
        StartCoroutine("CharacterIllust");
        
        
       
        //----------------NEW 왕관 연출 ----------------
        if (resultData[CurrentPlayingAnimationIndex].isNewMarkEnabled)
        {
            yield return new WaitForSeconds(.5f); //시간차 연출
            StartCoroutine("TagAnimation");
        }
        //----------------NEW 왕관 연출 ----------------

        //----------------별 연출 ----------------
        yield return new WaitForSeconds(.5f); //시간차 연출
        StartCoroutine("StarAnimation");
        yield return null;
        // Touch is re-enabled and the cursor advanced only after the stars start. The next
        // OpenTheDoor then shows the following card or ends the sequence.
        touchCollider.SetActive(true); //터치 받는다.
        CurrentPlayingAnimationIndex++;
    }
    
    IEnumerator CharacterIllust()
    {
        yield return null;
    }

    IEnumerator TagAnimation()
    {
        //----------------NEW 왕관 연출 ----------------
        yield return null;
        tagAnim.SetActive(true);
    }

    IEnumerator StarAnimation()
    {
        //----------------별 연출 ----------------
        yield return null;
        starsAnim.SetActive(true);
        if (starsAnim.activeInHierarchy)
            starsAnim.SendMessage("StartStarAnimation", resultData[CurrentPlayingAnimationIndex].grade);
    }

    IEnumerator skipButtonOn()
    {
        yield return null;
        skipButton.SetActive(true);

        

        Hashtable hash2 = new Hashtable();
        hash2.Add("from", 0.0f);
        hash2.Add("to", 1.0f);
        hash2.Add("time", 1.0f);
        hash2.Add("onupdate", "changeSkipAlpha");
        hash2.Add("easetype", iTween.EaseType.linear);
        // Tweens a value from 0 to 1 over one second and calls changeSkipAlpha on each update. The
        // button's collider is enabled only after half a second.
        iTween.ValueTo(gameObject, hash2);

        yield return new WaitForSeconds(.5f);
        skipButton.GetComponent<BoxCollider>().enabled = true;
    }

    void changeSkipAlpha(float value)
    {
       // Scales the RGB channels rather than alpha: a value of 0.5 gives (127,127,127,255), so the
       // button brightens from black to white.
       skipButton.GetComponent<UISprite>().color = new Color32((byte)(255 * value), (byte)(255 * value), (byte)(255 * value), 255);

    }
    
    
    public void resultAnimationSkip()
    {
        // Moving the cursor to the end of the list makes OpenTheDoor take its final branch, which
        // destroys the panel and broadcasts to the root.
        CurrentPlayingAnimationIndex = resultData.Count;
        OpenTheDoor();
        skipButton.GetComponent<BoxCollider>().enabled = false;
        skipButton.SetActive(false);
    }

}
