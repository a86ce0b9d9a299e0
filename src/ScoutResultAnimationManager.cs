/*
 * Plays the scout reveal one result at a time, then passes the result list on to a popup.
 * SelectedAnimationListIs stores the data and picks a background from the highest grade.
 * OpenTheDoor drives each step: at index 0 it spawns a grade-based burst effect, for later indexes
 * it runs repeatStarter, and once the index reaches the animation count it destroys this object
 * and broadcasts OpenResultPopup from the root. repeatStarter shows one character with its stars
 * and tag, then advances CurrentPlayingAnimationIndex and turns the touch collider back on for the
 * next step.
 */
using UnityEngine;
using System.Collections;

public class ScoutResultAnimationManager : MonoBehaviour {
	
	/// <summary>
	/// Set by SelectedAnimationListIs; resultAnimation gives the step count and each step's
	/// illustration, and resultCard is the list sent to the popup at the end.
	/// </summary>
	scoutResultData resultData;
	/// <summary>
	/// Highest grade among the resultAnimation entries; it picks both the background texture and
	/// the burst prefab that StartAnimation creates.
	/// </summary>
	int maxGrade;
	public GameObject bg;
	public float doorAnimTime;
	public GameObject CharacterIllustTransform;
	public GameObject tagAnim;
	public GameObject starsAnim;
	public GameObject touchCollider;
	public GameObject skipButton;
	public GameObject BigbangEffect1_3;
	public GameObject BigbangEffect4;
	public GameObject BigbangEffect5;
	GameObject tempAura;
	GameObject tempObject;
	GameObject botMenus;
	
	public GameObject tagNew;
	public GameObject tagAwake;
	public GameObject textImageNew;
	public GameObject textImageAwake;
	public GameObject textImagePos;
	public GameObject tagImagePos;
	
	/// <summary>
	/// The tag and headline objects built by the previous step; repeatStarter destroys them before
	/// it creates the next pair.
	/// </summary>
	GameObject tempTagObj = null;
	GameObject tempTextImageObj = null;
	public UILabel animCount;
	
	/// <summary>
	/// Zero-based index of the next result to show; repeatStarter increments it at the end of each
	/// step, and resultAnimationSkip jumps it to the count.
	/// </summary>
	int currentPlayingAnimationIndex;
	public int CurrentPlayingAnimationIndex {
		get { return currentPlayingAnimationIndex; }
		set { currentPlayingAnimationIndex = value;}
	}
	
	// Use this for initialization
	void Start () {
		CurrentPlayingAnimationIndex = 0;
		OpenTheDoor();
		animCount.text = string.Empty;
	}
	
	/// <summary>
	/// Stops running step coroutines, hides the touch collider and character holder, and rewinds to
	/// the first result.
	/// </summary>
	void ResetObjs()
	{
		StopAllCoroutines();
		if(touchCollider.activeInHierarchy){
			touchCollider.SetActive(false);
		}
		if(CharacterIllustTransform.activeInHierarchy){
			CharacterIllustTransform.SetActive(false);
		}
		CurrentPlayingAnimationIndex = 0;
	}
	
	public void SelectedAnimationListIs(scoutResultData scoutCardList)
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Scout_start);
		resultData = scoutCardList;
		maxGrade = 0;
		// Negating CompareTo sorts resultCard by descending grade, so the popup receives the
		// highest grades first; only resultCard is sorted here.
		scoutCardList.resultCard.Sort(
			(ResultScoutCard card1, ResultScoutCard card2) =>
		{
			return -1 * card1.grade.CompareTo(card2.grade);
		}
		);
		// maxGrade starts at 0, so an empty list or all-zero grades leaves it 0 and neither grade
		// switch matches: no background change and no burst effect.
		for(int i= 0;i<scoutCardList.resultAnimation.Count;i++)
		{
			if(scoutCardList.resultAnimation[i].grade > maxGrade){
				maxGrade = scoutCardList.resultAnimation[i].grade;
			}
		}		
		// Grades 1 and 2 share one texture and grades 3 and 4 share another; for example, maxGrade
		// 4 loads "grade4".
		switch(maxGrade)
		{
			case 1 :
			case 2 :
				bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image , "grade3");
				break;
			case 3 :
			case 4 :
				bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade4");
				break;
			case 5 :
				bg.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "grade5");
				break;
		}
	}
	
	public void OpenTheDoor()
	{
		if(CharacterIllustTransform.activeInHierarchy){
			CharacterIllustTransform.SetActive(false);
		}
		
		if(resultData.resultAnimation.Count > CurrentPlayingAnimationIndex)
		{
			// At index 0 the first call stops this object's iTween tweens and plays the burst
			// effect instead of a character; later indexes run repeatStarter with the touch
			// collider hidden until that step ends.
			if(CurrentPlayingAnimationIndex > 0){
				StartCoroutine("repeatStarter");
				if(touchCollider.activeInHierarchy) {
					touchCollider.SetActive(false);
				}
			}else{
				iTween.Stop(gameObject);
				StartCoroutine("StartAnimation");
			}
				
		}
		else
		{
			// The index is at or past the count, either after the last step or because of a skip.
			// Destroy only takes effect at the end of the frame, so the broadcast below still
			// runs; DontRequireReceiver allows no receiver to exist.
			Debug.Log(CurrentPlayingAnimationIndex + " index, anim end");
			Destroy(gameObject);
			transform.root.BroadcastMessage("OpenResultPopup",resultData.resultCard,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Waits one frame, then creates the burst prefab for maxGrade (1–3, 4 or 5) under this object
	/// at unit local scale.
	/// </summary>
	IEnumerator StartAnimation(){
		yield return 0;
		GameObject TempBigbang = null;
		switch(maxGrade)
		{
			case 1 :
			case 2 :
			case 3 :
				TempBigbang = Instantiate(BigbangEffect1_3) as GameObject;
				break;
			case 4 :
				TempBigbang = Instantiate(BigbangEffect4) as GameObject;
				break;
			case 5 :
				TempBigbang = Instantiate(BigbangEffect5) as GameObject;
				break;
		}
		if(TempBigbang != null){
			TempBigbang.transform.parent = gameObject.transform;
			TempBigbang.transform.localScale = Vector3.one;
		}
		
	}
	
	/// <summary>
	/// Entry point used by characterAnimStarter to begin the character step.
	/// </summary>
	public void StartCharacterAnimation()
	{
		Debug.Log("called char anim");
		StartCoroutine("repeatStarter");
	}
	
	/// <summary>
	/// Builds the reveal for the current index. After the first frame, the waits place the
	/// character at 0.2 s, stars at 0.5 s, the tag at 0.7 s and the headline and tag images at 1.1
	/// s.
	/// </summary>
	IEnumerator repeatStarter()
	{
		if(tempTagObj != null && tempTagObj.activeInHierarchy){
			Destroy(tempTagObj);
			tempTagObj = null;
		}
		if(tempTextImageObj != null && tempTextImageObj.activeInHierarchy){
			Destroy(tempTextImageObj);
			tempTextImageObj = null;
		}
		yield return 0;
		
		if(tagAnim.activeInHierarchy){
			tagAnim.SetActive(false);
		}
		if(starsAnim.activeInHierarchy){
			starsAnim.SetActive(false);
		}
		
		// The skip button fades in only on the first step.
		if(CurrentPlayingAnimationIndex == 0){
			StartCoroutine("skipButtonOn");
		}
		
		// The counter is one-based; for example, index 2 of 5 results shows "3 / 5".
		animCount.text = (CurrentPlayingAnimationIndex + 1) + " / " + resultData.resultAnimation.Count.ToString();
		
		if(tempObject != null){
				Destroy(tempObject);
		}
		tempObject = null;
		
		// Loads this step's animated illustration by illustId and puts it at the origin of the
		// still-hidden holder.
		tempObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, resultData.resultAnimation[CurrentPlayingAnimationIndex].illustId.ToString());

		tempObject.transform.parent = CharacterIllustTransform.transform;			
		tempObject.transform.localPosition = Vector3.zero;
		
		yield return new WaitForSeconds(0.2f);
		//character illust on
		CharacterIllustTransform.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("StarAnimation");
		yield return new WaitForSeconds(0.2f);
		StartCoroutine("TagAnimation");
		yield return new WaitForSeconds(0.4f);
		// Upgraded results get the awake headline and tag, and others get the new ones; the two
		// branches differ only in prefabs and in the headline x value (2180 or 2170).
		if(resultData.resultAnimation[(CurrentPlayingAnimationIndex)].isUpgradedCard){
			//awake
			GameObject topTextTexture = Instantiate(textImageAwake) as GameObject;
			textImagePos.transform.localPosition = new Vector3(2180f,textImagePos.transform.localPosition.y,textImagePos.transform.localPosition.z);
			topTextTexture.transform.parent = textImagePos.transform;
			topTextTexture.transform.localScale = Vector3.one;
			topTextTexture.transform.localPosition = Vector2.zero;
			tempTextImageObj = topTextTexture;
			
			GameObject tagTexture = Instantiate(tagAwake) as GameObject;
			tagTexture.transform.parent = tagImagePos.transform;
			tagTexture.transform.localScale = Vector3.one;
			tagTexture.transform.localPosition = Vector2.zero;
			tempTagObj = tagTexture;
		}else{
			//new
			GameObject topTextTexture = Instantiate(textImageNew) as GameObject;
			textImagePos.transform.localPosition = new Vector3(2170f,textImagePos.transform.localPosition.y,textImagePos.transform.localPosition.z);
			topTextTexture.transform.parent = textImagePos.transform;
			topTextTexture.transform.localScale = Vector3.one;
			topTextTexture.transform.localPosition = Vector2.zero;
			tempTextImageObj = topTextTexture;
			
			GameObject tagTexture = Instantiate(tagNew) as GameObject;
			tagTexture.transform.parent = tagImagePos.transform;
			tagTexture.transform.localScale = Vector3.one;
			tagTexture.transform.localPosition = Vector2.zero;
			tempTagObj = tagTexture;
		}
		// The card sound plays when the tag's TweenScale finishes, but only if the tag prefab has
		// one.
		TweenScale tweenScale = tempTagObj.GetComponent<TweenScale>();
		if(null != tweenScale)
		{
			tweenScale.AddOnFinished(new EventDelegate.Callback(FinishedTagAnimation));
		}
		// One frame later the step is done: the collider returns, and the incremented index makes
		// the next OpenTheDoor show the following result or finish.
		yield return 0;
		touchCollider.SetActive(true);
		CurrentPlayingAnimationIndex++;
	}
	void FinishedTagAnimation()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Scout_card);		
	}
	
	IEnumerator CharacterIllust()
	{
		yield return 0;
		
		CharacterIllustTransform.SetActive(true);
	}
	
	IEnumerator TagAnimation()
	{
		yield return 0;
		
		tagAnim.SetActive(true);
	}
	
	/// <summary>
	/// Waits a frame, activates the stars, then sends the current step's grade to
	/// StartStarAnimation by message.
	/// </summary>
	IEnumerator StarAnimation()
	{
		yield return 0;
		starsAnim.SetActive(true);
		if(starsAnim.activeInHierarchy){
			starsAnim.SendMessage("StartStarAnimation", resultData.resultAnimation[CurrentPlayingAnimationIndex].grade);
		}
	}
	
	
	/// <summary>
	/// Fades the button from black to white over 1 s, but enables its collider only after 0.5 s, so
	/// it can't be pressed early in the fade.
	/// </summary>
	IEnumerator skipButtonOn()
	{
		yield return 0;
		
		skipButton.SetActive(true);
		
		Hashtable param = new Hashtable();
		param.Add("from", 0f);
		param.Add("to", 1f);
		param.Add("time", 1f);
		param.Add("onupdate","changeSkipAlpha");
		param.Add("easetype",iTween.EaseType.linear);
		iTween.ValueTo(gameObject,param);
		
		yield return new WaitForSeconds(0.5f);
		skipButton.GetComponent<BoxCollider>().enabled = true;
	}
	
	void changeSkipAlpha(float value)
	{
		// The value scales each RGB channel; for example, 0.5 gives 127, and alpha stays at 255.
		skipButton.GetComponent<UITexture>().color = new Color32( (byte)(255f*value), (byte)(255f*value), (byte)(255f*value), 255);
	}
	
	/// <summary>
	/// Setting the index to the count sends OpenTheDoor into its finishing branch; then the skip
	/// button is disabled and hidden.
	/// </summary>
	public void resultAnimationSkip(){
		CurrentPlayingAnimationIndex = resultData.resultAnimation.Count;
		OpenTheDoor();
		skipButton.GetComponent<BoxCollider>().enabled = false;
		skipButton.SetActive(false);
	}
	
}
