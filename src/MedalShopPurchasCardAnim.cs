/*
 * Plays the reveal of a bought card: a background chosen by grade, then the light, the
 * illustration, an optional new tag and the stars, each switched on by its own coroutine after a
 * set delay. Touch input stays off until the sequence has started the stars; a touch then asks for
 * the medal count and hides the panel. Enabling the object stops any running steps and hides the
 * light and the illustration.
 */
using UnityEngine;
using System.Collections;

public class MedalShopPurchasCardAnim : MonoBehaviour {
	ResultScoutCard resultData;

	// set of animations
	public GameObject BG1;
	public GameObject BG2;
	public GameObject BG3;
	public GameObject lightAnim;
	public GameObject characterIllust;
	public GameObject tagAnim;
	public GameObject starsAnim;

	public BoxCollider touchCollider;
	public GameObject skipButton;

	void OnEnable() {
		ResetObjs ();
	}

	void ResetObjs() {
		touchCollider.enabled = false;
		StopAllCoroutines ();
		if (lightAnim.activeInHierarchy) {
			lightAnim.SetActive(false);
		}

		if (characterIllust.activeInHierarchy) {
			characterIllust.SetActive(false);
		}
	}

	public void SelectedAnimationListIs( ResultScoutCard scoutCardList ) {
		resultData = scoutCardList;
		int grade = 0;

		grade = scoutCardList.grade;

		if( BG1.activeInHierarchy ) {BG1.SetActive(false);}
		if( BG2.activeInHierarchy ) {BG2.SetActive(false);}
		if( BG3.activeInHierarchy ) {BG3.SetActive(false);}

		// Grades 1 and 2 show BG1, 3 and 4 show BG2, and 5 shows BG3; any other grade leaves all
		// three backgrounds off.
		switch (grade) {
		case 1:
		case 2:
			BG1.SetActive(true);
			break;
		case 3:
		case 4:
			BG2.SetActive(true);
			break;
		case 5:
			BG3.SetActive(true);
			break;
		}

		StartCoroutine ("repeatStarter");
	}

	IEnumerator repeatStarter( ) {
		if( lightAnim.activeInHierarchy ) { lightAnim.SetActive(false);}
		if( characterIllust.activeInHierarchy ) {characterIllust.SetActive(false);}
		if( tagAnim.activeInHierarchy ) {tagAnim.SetActive (false);}
		if( starsAnim.activeInHierarchy ) {starsAnim.SetActive (false);}
       
        // The delays add up: the light starts at 0.2 s and the illustration at 0.4 s. The tag,
        // only for a new card, starts at 0.9 s, and the stars start at 0.9 s, or at 1.4 s when the
        // tag is shown.
        characterIllust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.CardIllustration, resultData.cardIllustId);    
		yield return new WaitForSeconds (0.2f);
		StartCoroutine ("LightAnimation");

		yield return new WaitForSeconds (0.2f);
		StartCoroutine ("CharacterIllust");

		if ( resultData.isNewMarkEnabled ) {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine ("TagAnimation");
		}

		yield return new WaitForSeconds (0.5f);
		StartCoroutine ("StarAnimation");

		touchCollider.enabled = true;

		yield return null;
	}

	IEnumerator LightAnimation () {
		yield return null;
		lightAnim.SetActive (true);
	}

	IEnumerator CharacterIllust () {
		yield return null;
		characterIllust.SetActive (true);
	}

	IEnumerator TagAnimation () {
		yield return null;
		tagAnim.SetActive (true);
	}

	IEnumerator StarAnimation () {
		yield return null;
		starsAnim.SetActive (true);
		if (starsAnim.activeInHierarchy) {
			starsAnim.SendMessage("StartStarAnimation", resultData.grade);
		}
	}

    public void TouchedCollider()
    {
		transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestMedalCount.ToString());
		gameObject.SetActive( false );
    }
}
