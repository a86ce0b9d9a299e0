/*
 * Drives a scripted tutorial prologue. FunctionTypeCatcher takes numeric codes and picks one of
 * three things: a fog-covered switch between backdrops, or a one-time end of the dialogue scene.
 * Awake caches the fog object and the name objects from the SpineCloudCamera's FogMemory
 * component. It also enlarges and activates both tutorial backdrops, so each transition only has
 * to hide one of them. Both fog transitions broadcast SpecialFunctionToggle false to everything
 * under the root, and afterwards true plus Touched_Normal. TextureOnCentered starts a card reveal
 * in starAnim, and RouletteCountt works as a cursor that advances once per reveal.
 */
using UnityEngine;
using System.Collections;

public class Prologue1Manager : MonoBehaviour
{

	void Awake()
	{
		// Find returns null when no active object has the name, so SpineCloudCamera and its
		// FogMemory component must exist in the scene or the next lines throw.
		this.CenterAnchor = GameObject.Find("CenterAnchor");
		this.fogMemory = GameObject.Find("SpineCloudCamera");
		this.Fog = this.fogMemory.GetComponent<FogMemory>().fog;
		this.lname = this.fogMemory.GetComponent<FogMemory>().lname;
		this.rname = this.fogMemory.GetComponent<FogMemory>().rname;
		this.cname = this.fogMemory.GetComponent<FogMemory>().cname;
		this.speechBG = GameObject.Find("SpeechBG");
		// Both backdrops start scaled up and visible: OnTheShip hides the hero room and IntheVill
		// hides the ship.
		this.TutorialHeroRoom.transform.localScale = new Vector3(100f, 100f, 1f);
		this.TutorialShip.transform.localScale = new Vector3(100f, 100f, 1f);
		this.TutorialHeroRoom.SetActive(true);
		this.TutorialShip.SetActive(true);
	}

	/// <summary>
	/// Code 99 runs the ship transition, 98 the village transition and 2 ends the dialogue scene;
	/// any other value is ignored.
	/// </summary>
	public void FunctionTypeCatcher(int type)
	{
		switch (type)
		{
		case 99:
			this.OnTheShip();
			break;
		case 98:
			this.IntheVill();
			break;
		case 2:
			this.DialogueSceneEnd();
			break;
		}
	}

	private IEnumerator rouletteColliderOn()
	{
		yield return new WaitForSeconds(0.5f);
		this.touchRouletteCollider.SetActive(true);
		yield break;
	}

	/// <summary>
	/// The broadcast comes before the fog is shown, so receivers have their special function off
	/// for the whole transition until OpenCloud turns it back on.
	/// </summary>
	private void OnTheShip()
	{
		transform.root.BroadcastMessage("SpecialFunctionToggle", false);
		this.Fog.SetActive(true);
		this.Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "closed", false, 0f);
		base.StartCoroutine("OpenCloud");
	}

	/// <summary>
	/// Unlike OnTheShip, this hides the hero room at once rather than while the fog is closed, and
	/// OpenCloud2 then swaps the ship for nariha_bg.
	/// </summary>
	private void IntheVill()
	{
		transform.root.BroadcastMessage("SpecialFunctionToggle", false);
		this.Fog.SetActive(true);
		this.TutorialHeroRoom.SetActive(false);
		this.Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "closed", false, 0f);
		base.StartCoroutine("OpenCloud2");
	}

	/// <summary>
	/// Timeline: cloudCollider is active from 0s, the backdrop is hidden at 1.7s under the closed
	/// fog, the fog opens, and at 3.4s the collider goes off and both messages are broadcast.
	/// </summary>
	private IEnumerator OpenCloud()
	{
		this.cloudCollider.SetActive(true);
		yield return new WaitForSeconds(1.7f);
		this.TutorialHeroRoom.SetActive(false);
		this.Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "open", false, 0f);
		yield return new WaitForSeconds(1.7f);
		this.cloudCollider.SetActive(false);
		transform.root.BroadcastMessage("SpecialFunctionToggle", true);
		transform.root.BroadcastMessage("Touched_Normal");
		yield break;
	}

	/// <summary>
	/// Same 1.7s plus 1.7s timing as OpenCloud; the ship is hidden and nariha_bg shown in the same
	/// frame while the fog is closed.
	/// </summary>
	private IEnumerator OpenCloud2()
	{
		this.cloudCollider.SetActive(true);
		yield return new WaitForSeconds(1.7f);
		this.TutorialShip.SetActive(false);
		this.nariha_bg.SetActive(true);
		this.Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "open", false, 0f);
		yield return new WaitForSeconds(1.7f);
		this.cloudCollider.SetActive(false);
		transform.root.BroadcastMessage("SpecialFunctionToggle", true);
		transform.root.BroadcastMessage("Touched_Normal");
		yield break;
	}

	private void DialogueSceneEnd()
	{
		// The flag lets StartNextMainTutorial run at most once for this component, however often
		// code 2 or the DialogueSceneEnd message arrives.
		if (this._dialogueSceneEnd)
		{
			return;
		}
		this._dialogueSceneEnd = true;
		Singleton<SceneManager>.Instance.StartNextMainTutorial();
	}

	public void dialogEnd()
	{
		// An enum's ToString gives the member name, so this broadcast can reach DialogueSceneEnd
		// on this component; DontRequireReceiver avoids an error when no receiver exists.
		transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString(), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Shows the result panel in place of the popup; starAnim restarts the same white flash again
	/// before it builds the illustration.
	/// </summary>
	public void TextureOnCentered()
	{
		this.RouletteResult.SetActive(true);
		this.RoulettePopup.SetActive(false);
		this.whiteBox.GetComponent<TweenAlpha>().ResetToBeginning();
		this.whiteBox.GetComponent<TweenAlpha>().PlayForward();
		base.StartCoroutine("starAnim");
	}

	private IEnumerator starAnim()
	{
		Debug.Log("starAnim");
		this.whiteBox.GetComponent<TweenAlpha>().ResetToBeginning();
		this.whiteBox.GetComponent<TweenAlpha>().PlayForward();
		this.RouletteResult.GetComponent<TweenAlpha>().ResetToBeginning();
		this.RouletteResult.GetComponent<TweenAlpha>().PlayForward();
		this.bigLight.GetComponent<TweenAlpha>().ResetToBeginning();
		this.bigLight.GetComponent<TweenAlpha>().PlayForward();
		this.bigLight.GetComponent<TweenScale>().ResetToBeginning();
		this.bigLight.GetComponent<TweenScale>().PlayForward();
		this.closeRouletteCollider.SetActive(false);
		GameObject tempTransform;
		// Removes the previous reveal's illustration, so only one stays parented here.
		if (this.CharacterIllustTransform != null)
		{
			Destroy(this.CharacterIllustTransform);
		}
		// Values 0 to 4 each load a different illustration key, put it under this object and scale
		// it to 75; any other value loads nothing.
		switch (this.RouletteCountt)
		{
		case 0:
			tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, "11000020");
			this.CharacterIllustTransform = tempTransform;
			this.CharacterIllustTransform.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.CharacterIllustTransform.transform.parent = base.gameObject.transform;
			this.CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1f);
			break;
		case 1:
			tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, "11000022");
			this.CharacterIllustTransform = tempTransform;
			this.CharacterIllustTransform.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.CharacterIllustTransform.transform.parent = base.gameObject.transform;
			this.CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1f);
			break;
		case 2:
			tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, "11000032");
			this.CharacterIllustTransform = tempTransform;
			this.CharacterIllustTransform.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.CharacterIllustTransform.transform.parent = base.gameObject.transform;
			this.CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1f);
			break;
		case 3:
			tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, "11000044");
			this.CharacterIllustTransform = tempTransform;
			this.CharacterIllustTransform.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.CharacterIllustTransform.transform.parent = base.gameObject.transform;
			this.CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1f);
			break;
		case 4:
			tempTransform = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, "11000058");
			this.CharacterIllustTransform = tempTransform;
			this.CharacterIllustTransform.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.CharacterIllustTransform.transform.parent = base.gameObject.transform;
			this.CharacterIllustTransform.transform.localScale = new Vector3(75f, 75f, 1f);
			break;
		}
		// Hides five stars first, so gradeStars needs at least five entries.
		for (int j = 0; j < 5; j++)
		{
			this.gradeStars[j].SetActive(false);
		}
		this.ultraRareTag.SetActive(false);
		yield return new WaitForSeconds(0.4f);
		// For example, starrrr[RouletteCountt] = 3 shows stars 0 to 2 one by one, 0.3s apart,
		// starting 0.4s after the reveal began.
		for (int i = 0; i < this.starrrr[this.RouletteCountt]; i++)
		{
			Debug.Log("starAnimfor");
			this.gradeStars[i].GetComponent<TweenAlpha>().ResetToBeginning();
			this.gradeStars[i].GetComponent<TweenAlpha>().PlayForward();
			this.gradeStars[i].GetComponent<TweenScale>().ResetToBeginning();
			this.gradeStars[i].GetComponent<TweenScale>().PlayForward();
			this.gradeStars[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}
		// The ultra rare tag appears only for a five-star result, after the last star.
		if (this.starrrr[this.RouletteCountt] == 5)
		{
			this.ultraRareTag.SetActive(true);
			this.ultraRareTag.GetComponent<TweenAlpha>().ResetToBeginning();
			this.ultraRareTag.GetComponent<TweenAlpha>().PlayForward();
			this.ultraRareTag.GetComponent<TweenScale>().ResetToBeginning();
			this.ultraRareTag.GetComponent<TweenScale>().PlayForward();
		}
		yield return new WaitForSeconds(0.3f);
		// The close collider comes back only once the stars are done; the increment makes the next
		// reveal use the next key and star count.
		this.closeRouletteCollider.SetActive(true);
		this.RouletteCountt++;
		yield break;
	}

	private GameObject CenterAnchor;

	public GameObject TutorialHeroRoom;

	public GameObject fogMemory;

	public GameObject Fog;

	public GameObject TutorialShip;

	public GameObject nariha_bg;

	public string[] charID;

	/// <summary>
	/// Star count per reveal, indexed by RouletteCountt; no entry may exceed the length of
	/// gradeStars.
	/// </summary>
	public int[] starrrr;

	/// <summary>
	/// Reveal cursor; it starts at 0 and grows by one at the end of each starAnim.
	/// </summary>
	private int RouletteCountt;

	public GameObject resultImage;

	public GameObject bigLight;

	public GameObject cloudCollider;

	public GameObject RoulettePopup;

	public GameObject RouletteResult;

	public GameObject TouchImage;

	public GameObject touchRouletteCollider;

	public GameObject closeRouletteCollider;

	public GameObject whiteBox;

	public GameObject ultraRareTag;

	public GameObject[] gradeStars;

	public GameObject rareTag;

	public GameObject speechBG;

	public GameObject lname;

	public GameObject cname;

	public GameObject rname;

	public float RouletteTime;

	public float RouletteSpeed;

	public GameObject closePopupMessage;

	private GameObject CharacterIllustTransform;

	/// <summary>
	/// Set the first time DialogueSceneEnd runs.
	/// </summary>
	private bool _dialogueSceneEnd;
}
