/*
 * Fills a card profile popup that has two views. One is a text profile with an animated
 * illustration; the other is a motion page where a skeleton-animated character plays the motion
 * chosen by button. ProfileDataIs must run before changeMotionAnim, since it creates the character
 * the buttons drive. It also replaces any previous illustration and character, so repeated calls
 * don't stack them. ClickClose hands closing to PopupEnableTween, and CloseTweenEnd destroys the
 * whole popup object.
 */
using UnityEngine;

public class ProfilePage : MonoBehaviour {
	
	public UILabel cardName;
	public UILabel profile;
	public UILabel origin;
	public UILabel gender;
	public UILabel age;
	public UILabel hobby;
	public UILabel personality;

	public Transform illustPosition;
	
	public UIWidget illustRenderTarget;
	
	public GameObject profilePage;
	public GameObject animPage;
	public GameObject motionContainer;
	
	private GameObject characterAnim;	
	
	private GameObject currentIllust;
	
	private CardDetailInformation Data;

	public UITexture[] motionButton;
	public UITexture[] motionButtonLabel;
	
	public Texture blueButton;
	public Texture redButton;
	
	public Texture waitRed;
	public Texture waitBlue;
	
	public Texture attackRed;
	public Texture attackBlue;
	
	public Texture runRed;
	public Texture runBlue;
	
	public Texture hitRed;
	public Texture hitBlue;
	
	public Texture retreatRed;
	public Texture retreatBlue;
	
	/// <summary>
	/// True while the profile page is showing and false on the motion page.
	/// </summary>
	private bool currentPage=true;
	
	public void ProfileDataIs(CardDetailInformation data){
		// Every new card opens on the profile page, whatever page was showing before.
		currentPage=true;
		profilePage.SetActive(true);
		animPage.SetActive(false);
		Data = data;

		cardName.text = data.Name;
		profile.text = data.Profile;
		origin.text = data.origin;
		gender.text = data.Gender;
		age.text = data.Age.ToString();

		// The illustration is parented under illustPosition at 100x scale and offset 75 on x;
		// the previous illustration is destroyed first.
		if(currentIllust!=null){
			Destroy(currentIllust);
		}
		GameObject tempIllust = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation,data.IllustId.ToString());
		currentIllust = tempIllust;
		tempIllust.transform.parent = illustPosition;
		tempIllust.transform.localPosition = new Vector3(75.0f,0.0f,0.0f);
		tempIllust.transform.localScale = Vector3.one*100;
		
		RenderQueueModifier rq = tempIllust.AddComponent<RenderQueueModifier>();
		rq.Target = illustRenderTarget;
		
		// The Wait button starts highlighted to match the Wait loop started below; other buttons
		// keep whatever textures they already had.
		motionButton[0].mainTexture = blueButton;
		motionButtonLabel[0].mainTexture = waitBlue;
		
		// The old character is destroyed before a new one is loaded, so only one sits in
		// motionContainer.
		if(characterAnim!=null){
			Destroy(characterAnim.gameObject);
		}
		
		characterAnim = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardCharacter, Data.SdCharacterPrefabId);
		characterAnim.transform.parent = motionContainer.transform;
		characterAnim.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		// Plays on track 0 with looping on, so Wait repeats until another motion replaces it on
		// the same track.
		characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Wait", true);
		
	}
	
	public void changePage(){
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
	}
	
	/// <summary>
	/// Hides the motion page and its character container and shows the profile text; showMotionPage
	/// does the reverse.
	/// </summary>
	public void showStoryPage(){
		if(animPage.activeInHierarchy){
			animPage.SetActive(false);
		}
		profilePage.SetActive(true);
		currentPage = true;
		if(motionContainer.activeInHierarchy){
			motionContainer.SetActive(false);
		}
	}
	
	public void showMotionPage(){
		if(profilePage.activeInHierarchy){
			profilePage.SetActive(false);
		}
		animPage.SetActive(true);
		currentPage = false;
		motionContainer.SetActive(true);
	}

	/// <summary>
	/// Picks the motion by the clicked object's name: Wait, Attack, Run, Hit and Escape map to
	/// button indexes 0 to 4. Any other name leaves all buttons red and the animation unchanged.
	/// </summary>
	public void changeMotionAnim(GameObject objectName)
	{
		
		resetButtons();
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		if(objectName.name=="Wait")
		{
			
			motionButton[0].mainTexture = blueButton;
			motionButtonLabel[0].mainTexture = waitBlue;
			motionButtonLabel[0].MakePixelPerfect();
			
			characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Wait", true);
			// Only Escape rotates the container, so each of the other motions resets it to
			// identity whenever its y component isn't zero.
			if(motionContainer.transform.localRotation.y!=0)
			{
				motionContainer.transform.localRotation = Quaternion.identity;
			}
		}else if(objectName.name == "Attack"){

			motionButton[1].mainTexture = blueButton;
			motionButtonLabel[1].mainTexture = attackBlue;
			motionButtonLabel[1].MakePixelPerfect();

			characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Attack", true);
			if(motionContainer.transform.localRotation.y!=0)
			{
				motionContainer.transform.localRotation = Quaternion.identity;
			}
			
		}else if(objectName.name=="Run"){

			motionButton[2].mainTexture = blueButton;
			motionButtonLabel[2].mainTexture = runBlue;
			motionButtonLabel[2].MakePixelPerfect();

			characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Run", true);
			if(motionContainer.transform.localRotation.y!=0)
			{
				motionContainer.transform.localRotation = Quaternion.identity;
			}
		}else if(objectName.name=="Hit"){

			motionButton[3].mainTexture = blueButton;
			motionButtonLabel[3].mainTexture = hitBlue;
			motionButtonLabel[3].MakePixelPerfect();
			
			characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", true);
			if(motionContainer.transform.localRotation.y!=0)
			{
				motionContainer.transform.localRotation = Quaternion.identity;
			}
		}else if(objectName.name=="Escape"){
			
			motionButton[4].mainTexture = blueButton;
			motionButtonLabel[4].mainTexture = retreatBlue;
			motionButtonLabel[4].MakePixelPerfect();
			
			characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Escape", true);
			// Sets a quaternion with y component 180; the other branches test that component to
			// know they must undo it.
			motionContainer.transform.localRotation = new Quaternion(0,180,0,0);
		}
	}


	/// <summary>
	/// Assumes at least five labels in the order Wait, Attack, Run, Hit, Escape, while every
	/// motionButton entry is reset. MakePixelPerfect resizes each label to its new texture.
	/// </summary>
	void resetButtons(){
		
		for(int i=0;i<motionButton.Length;i++){
			motionButton[i].mainTexture = redButton;
		}
		
		motionButtonLabel[0].mainTexture = waitRed;
		motionButtonLabel[1].mainTexture = attackRed;
		motionButtonLabel[2].mainTexture = runRed;
		motionButtonLabel[3].mainTexture = hitRed;
		motionButtonLabel[4].mainTexture = retreatRed;
		motionButtonLabel[0].MakePixelPerfect();
		motionButtonLabel[1].MakePixelPerfect();
		motionButtonLabel[2].MakePixelPerfect();
		motionButtonLabel[3].MakePixelPerfect();
		motionButtonLabel[4].MakePixelPerfect();
	}

	private void CloseTweenEnd()
	{
		Destroy(gameObject);		
	}





	public void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Needs a PopupEnableTween on this object; the close animation is left to it.
		GetComponent<PopupEnableTween>().ClosePopup();
	}
}
