/*
 * Plays the upgrade celebration. SetUpgradeAnimation must come first: it stores the data, hides
 * the illustration, light and text, loads the illustration and broadcasts the jewel type.
 * upgradeTween then runs a chain of coroutines that shows the illustration, starts the effect
 * after 0.7 s, bounces the light, and scales the text in with a level-up sound. After AnimTime
 * more, colliderOn lets closeAnim close the upgrade popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterUpgradeAnim : MonoBehaviour
{
	private MonsterUpgradeData Data;	
		
	public GameObject Illust;
	public GameObject Light;
	public GameObject Text;
	public GameObject UpgradeFx;
	public bool colliderOn;
	
	public float AnimTime = 0.3f;
	
	public void SetUpgradeAnimation (MonsterUpgradeData data)
	{
		Data = data;
		
		Illust.SetActive(false);
		Light.SetActive (false);
		Text.SetActive (false);
		
		Illust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.MonsterIllustration , data.monsterIllustId);
		Illust.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// The second-to-last character of needItemIllust is parsed as a number; for a value ending
		// in "31" it is '3', which gives 3. A non-digit throws FormatException, and a string
		// shorter than two characters throws ArgumentOutOfRangeException.
		transform.root.BroadcastMessage ("SetJewelType", (Type_RuneClass)System.Convert.ToInt32 (data.needItemIllust.Substring (data.needItemIllust.Length - 2, 1)));
	}
	
	public void upgradeTween()
	{
		Debug.Log ("upgrade tween start");
		StartCoroutine(CharacterIllustAnim ());
	}
	
	private IEnumerator CharacterIllustAnim ()
	{
		Illust.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		UpgradeFx.SetActive(true);

		// Started by name, so it could be stopped with StopCoroutine("LightAnim").
		StartCoroutine("LightAnim");
	}
	
	private IEnumerator LightAnim ()
	{
		Light.SetActive (true);
		Hashtable hash = new Hashtable();
		hash.Add("easetype", iTween.EaseType.easeOutBounce);
		hash.Add("scale",new Vector3(3.0f, 3.0f, 1.0f));
		hash.Add ("time", AnimTime);		
		// ScaleFrom tweens from three times the size back to the current scale.
		iTween.ScaleFrom(Light, hash);

		yield return StartCoroutine (TextAnim ());
	}
	
	private IEnumerator TextAnim ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Level_up);

		Text.SetActive (true);
		
		// Setting the scale to one first makes the tween end at normal size.
		Text.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Hashtable hash = new Hashtable();
		hash.Add("easetype", iTween.EaseType.easeInCirc);
		hash.Add("scale",new Vector3(3.0f, 3.0f, 1.0f));
		hash.Add ("time", AnimTime*0.7f);		
		iTween.ScaleFrom(Text, hash);
		
		yield return new WaitForSeconds (AnimTime);
		colliderOn = true;

		yield return StartCoroutine (CloseAnimationPanel ());
	}

	public void closeAnim()
	{
		// Touches before the text animation finishes are ignored.
		if(colliderOn) 
		{
			// Finds the popup by its instantiated clone name; if no such object is active, Find
			// returns null and this line throws.
			GameObject.Find ("UpgradePopupRoot_pet(Clone)").GetComponent<MonsterUpgradeManager>().CloseUpgradePopup();
		}
	}
	
	private IEnumerator CloseAnimationPanel ()
	{
		// Only waits, then ends the chain.
		yield return new WaitForSeconds (1f);
		yield return null;
	}
}
