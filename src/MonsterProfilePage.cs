/*
 * Runs the monster profile popup, which has two pages: a text profile and a looping skeleton
 * animation preview. ProfileDataIs fills the labels and illustration and replaces the animation
 * instance, starting it on "Wait". changePage swaps between the pages, and changeMotionAnim
 * switches the animation and highlights the matching button. resetButtons sets all four buttons
 * back to red before one is highlighted in blue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterProfilePage : MonoBehaviour 
{
	public UILabel cardName;
	public UILabel profile;
	public List<UILabel> origins;
	public UITexture characterIllust;
	public GameObject profilePage;
	public GameObject animPage;
	
	public BoxCollider changeButtonCollider;
	
	public GameObject motionContainer;
	private GameObject characterAnim;
	
	public UITexture[] motionButton;
	public UITexture[] motionButtonLabel;
	public Texture ButtonRed;
	public Texture ButtonBlue;
	
	public Texture runRed;
	public Texture waitRed;
	public Texture attackRed;
	public Texture hitRed;
	
	public Texture runBlue;
	public Texture waitBlue;
	public Texture attackBlue;
	public Texture hitBlue;
	
	private MonsterDetailInformation Data;
	
	/// <summary>
	/// True while the profile page is shown and false while the animation page is shown.
	/// </summary>
	private bool currentPage = true;
	void Start()
	{
		// Requires at least four labels, indexed 0 Wait, 1 Attack, 2 Run, 3 Hit.
		motionButtonLabel[0].MakePixelPerfect();
		motionButtonLabel[1].MakePixelPerfect();
		motionButtonLabel[2].MakePixelPerfect();
		motionButtonLabel[3].MakePixelPerfect();
	}
	
	
	public void ProfileDataIs( MonsterDetailInformation data )
	{
		currentPage = true;
		profilePage.SetActive(true);
		animPage.SetActive(false);
		
		Data = data;
		
		cardName.text = data.monsterCardName;
		profile.text = data.monsterCardDetail;
		
		for(int i=0; i < origins.Count; i++)
		{
			// A place value of "0" leaves that origin label with its previous text. data.place
			// must hold at least origins.Count entries.
			if(data.place[i] != "0")
			{
				origins[i].text = data.place[i];
			}
		}
		
		characterIllust.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.MonsterIllustration, data.monsterCardIllustId );


		resetButtons();
		motionButton[0].mainTexture = ButtonBlue;
		motionButtonLabel[0].mainTexture = waitBlue;
		
		// The previous animation instance is destroyed first, so repeated calls keep only one
		// character under motionContainer.
		if(this.characterAnim != null)
		{
			Destroy(this.characterAnim.gameObject);
		}
		
		this.characterAnim =  Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.MonsterCharacter, Data.cardAnimationPrefabId );
		this.characterAnim.transform.parent = motionContainer.transform;
		this.characterAnim.transform.localPosition = new Vector3(0,0,0);
		// Track 0 loops "Wait", matching the blue Wait button set above.
		this.characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Wait", true);
	}
	
	//화면전환
	public void changePage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		StartCoroutine(change());
	}
	
	IEnumerator change()
	{
		if(currentPage == true)
		{
			// The change button collider is off for 0.15 seconds, so a second tap cannot start
			// another switch mid-change.
			changeButtonCollider.enabled = false;
			profilePage.SetActive(false);
			animPage.SetActive(true);
			motionContainer.SetActive(true);
			
			currentPage = false;
			
			yield return new WaitForSeconds(0.15f);
			changeButtonCollider.enabled = true;
		}
		else
		{
			changeButtonCollider.enabled = false;
			animPage.SetActive(false);
			
			if(motionContainer.activeInHierarchy == true)
				motionContainer.SetActive(false);
			
			profilePage.SetActive(true);
			currentPage = true;
			
			yield return new WaitForSeconds(0.15f);
			changeButtonCollider.enabled = true;
		}
	}
	
	//모션변경
	public void changeMotionAnim( GameObject objectName)
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// The clicked object's name picks the motion. An unknown name leaves every button red and
		// the animation unchanged. characterAnim must already exist from ProfileDataIs.
		resetButtons();
		if(objectName.name == "Wait")
		{
			motionButton[0].mainTexture = ButtonBlue;
			motionButtonLabel[0].mainTexture = waitBlue;
			motionButtonLabel[0].MakePixelPerfect();
			this.characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Wait", true);
		}
		
		else if (objectName.name == "Attack")
		{
			motionButton[1].mainTexture = ButtonBlue;
			motionButtonLabel[1].mainTexture = attackBlue;
			motionButtonLabel[1].MakePixelPerfect();
			this.characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Attack", true);
		}
		
		else if (objectName.name == "Run")
		{
			motionButton[2].mainTexture = ButtonBlue;
			motionButtonLabel[2].mainTexture = runBlue;
			motionButtonLabel[2].MakePixelPerfect();
			this.characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Run", true);
		}
		
		else if (objectName.name == "Hit")
		{
			motionButton[3].mainTexture = ButtonBlue;
			motionButtonLabel[3].mainTexture = hitBlue;
			motionButtonLabel[3].MakePixelPerfect();
			this.characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Hit", true);
		}
	}
	
	private void resetButtons()
	{
		for(int i = 0; i < motionButton.Length; i++)
		{
			motionButton[i].mainTexture = ButtonRed;
		}
		
		motionButtonLabel[0].mainTexture = waitRed;
		motionButtonLabel[1].mainTexture = attackRed;
		motionButtonLabel[2].mainTexture = runRed;
		motionButtonLabel[3].mainTexture = hitRed;
		
		// MakePixelPerfect resizes each label widget to its new texture, since the red and blue
		// textures may differ in size.
		motionButtonLabel[0].MakePixelPerfect();
		motionButtonLabel[1].MakePixelPerfect();
		motionButtonLabel[2].MakePixelPerfect();
		motionButtonLabel[3].MakePixelPerfect();
	}
	
	/// <summary>
	/// Destroys the popup; ClickClose hands the closing work to PopupEnableTween.
	/// </summary>
	private void CloseTweenEnd()
	{
		Destroy( this.gameObject );
	}
	public void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		GetComponent<PopupEnableTween>().ClosePopup();
	}
}
