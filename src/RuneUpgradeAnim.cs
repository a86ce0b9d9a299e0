/*
 * Plays the rune upgrade result. SetUpgradeAnimation hides the illustration, light and text, loads
 * the rune image at double size and broadcasts the jewel type; upgradeTween then runs a chain of
 * coroutines. The illustration appears, after 0.4 s the effect and light burst in, then the text
 * pops in and fades up. Only once that has finished does colliderOn let closeAnim close the
 * upgrade popup.
 */
using UnityEngine;
using System.Collections;

public class RuneUpgradeAnim : MonoBehaviour {
	
	private float AnimTime = 0.6f;
	private RuneUpgradeData Data;
	public GameObject Illust;
	public GameObject Light;
	public GameObject Text;
	public bool colliderOn;
	public GameObject UpgradeFx;
	
	public void SetUpgradeAnimation(RuneUpgradeData data)
	{
		Data = data;
		Illust.SetActive(false);
		Light.SetActive(false);
		Text.SetActive(false);

		Illust.GetComponent<UITexture>().mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.runeIllustId);
		Illust.GetComponent<UITexture>().MakePixelPerfect();

		Illust.transform.localScale = new Vector3(2, 2,1);

		// The jewel type is the second-to-last character of needItemIllustId read as a number: an
		// id ending in "42" gives "42", whose first character '4' gives type 4. A non-digit there
		// makes Convert.ToInt32 throw.
		transform.root.BroadcastMessage("SetJewelType", (Type_RuneClass)System.Convert.ToInt32(data.needItemIllustId.Substring(data.needItemIllustId.Length-2)[0].ToString()));
		
	}
	public void upgradeTween()
	{
		Debug.Log("upgrade tween start");
		StartCoroutine(CharacterIllustAnim());
	}
	
	IEnumerator CharacterIllustAnim(){
		Illust.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		UpgradeFx.SetActive(true);
		StartCoroutine("LightAnim");
	}
	
	IEnumerator LightAnim(){
		Light.SetActive(true);
		Hashtable hash = new Hashtable();
		hash.Add("easetype",iTween.EaseType.easeInCirc);
		hash.Add("scale",new Vector3(3, 3,1));
		hash.Add("time", AnimTime);
		iTween.ScaleFrom(Light, hash);	
		 
		// The light scales down from three times its size over 0.6 s while the text step runs
		// alongside it.
		yield return StartCoroutine(TextAnim());
	}
	
	IEnumerator TextAnim(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Level_up);
		Text.SetActive(true);
		// ScaleFrom animates from the given 500 back to this 100 over 0.24 s.
		Text.transform.localScale = new Vector3(100, 100,1);
		
		Hashtable hash = new Hashtable();
		hash.Add("easetype",iTween.EaseType.easeInCirc);
		hash.Add("scale",new Vector3(500, 500,1));
		hash.Add("time",AnimTime*0.4f);
		iTween.ScaleFrom(Text,hash);
		
		
		hash = new Hashtable();
		hash.Add("from",0);
		hash.Add("to",1);
		hash.Add("onupdate","changeAlpha");
		hash.Add("time",AnimTime*0.4f);
		 
		iTween.ValueTo(gameObject,hash);
		yield return new WaitForSeconds(AnimTime);
		// Set only after the text has shown for the full 0.6 s, so an earlier tap on closeAnim
		// does nothing.
		colliderOn = true;
		yield return StartCoroutine(CloseAnimationPanel());
	}
	
	void changeAlpha(float value)
    {
		// Maps the tween's 0 to 1 onto a byte: 0.5 gives 127.
		byte alpha = (byte)((255f * value));
        Text.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, alpha);
    }
	
	IEnumerator CloseAnimationPanel(){
		yield return new WaitForSeconds(1.0f);

		yield return null;
	}
	public void closeAnim()
	{
		if(colliderOn){
			GameObject.Find("UpgradePopupRoot_rune(Clone)").GetComponent<RuneUpgradeManager>().CloseUpgradePopup();
		}
	}
	
}
