/*
 * Plays the hero upgrade sequence: a fading character illustration, a scaling text, a trigger
 * effect, then a bouncing light. SetUpgradeAnimation hides all three parts, spawns the
 * illustration under Illust and starts a chain of coroutines, each waiting for the next to finish.
 * OnDisable turns off the effect and destroys the spawned illustration, and CloseUpgrade sends the
 * stored hero index for a data refresh.
 */
using UnityEngine;
using System.Collections;

public class UpgradeAnim : MonoBehaviour
{
	public GameObject Illust;
	public GameObject Light;
	public GameObject Text;

	public GameObject upgradeFX_Trriger;
	
	/// <summary>
	/// Hero id from SetUpgradeAnimation, sent again by CloseUpgrade.
	/// </summary>
	private int index;

	private Transform TempCharacter = null;
	public iTween.EaseType type;

	public float AnimTime = 0.4f;

	public void SetUpgradeAnimation(string id)
	{
		index = System.Convert.ToInt32(id);

		Illust.SetActive(false);
		Light.SetActive(false);
		Text.SetActive(false);

		TempCharacter = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, id).transform;
		TempCharacter.parent = Illust.transform;
		// The illustration sits 300 units toward the camera inside Illust at 80 times scale.
		TempCharacter.localPosition = new Vector3(0, 0, -300);
		TempCharacter.localScale = new Vector3(80, 80, 80);
		TempCharacter.gameObject.AddComponent<IllustrationFadeIn>().StartFadeIn();

		StartCoroutine(CharacterIllustAnim());
	}

	IEnumerator CharacterIllustAnim()
	{
		Illust.SetActive(true);
		Illust.transform.localScale = new Vector3(1, 1, 1);

		yield return StartCoroutine("LightAnim");
	}

	IEnumerator LightAnim()
	{
		// With AnimTime 0.4 the text appears after 0.4 s.
		yield return new WaitForSeconds(AnimTime);

		yield return StartCoroutine("TextAnim");
	}

	IEnumerator TextAnim()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Level_up);
		
		Text.SetActive(true);
		Text.transform.localScale = new Vector3(1, 1, 1);

		Hashtable hash = new Hashtable();
		hash.Add("easetype", iTween.EaseType.easeInCirc);
		hash.Add("scale", new Vector3(5, 5, 1));
		hash.Add("time", AnimTime * 0.7f);
		// ScaleFrom starts the text at 5x scale and shrinks it to its set scale over 0.28 s with
		// AnimTime 0.4.
		iTween.ScaleFrom(Text, hash);

		// The effect turns on 0.24 s after the text, and the light follows 0.28 s later, about
		// 0.92 s after the start with AnimTime 0.4.
		yield return new WaitForSeconds(AnimTime * 0.6f);
        upgradeFX_Trriger.SetActive(true);

		yield return new WaitForSeconds(AnimTime * 0.7f);
		
		Light.SetActive(true);
		Light.transform.localScale = new Vector3(1, 1, 1);

		hash = new Hashtable();
		hash.Add("easetype", iTween.EaseType.easeOutBounce);
		hash.Add("scale", new Vector3(3, 3, 1));
		hash.Add("time", AnimTime);
		// The light bounces down from 3x scale over AnimTime.
		iTween.ScaleFrom(Light, hash);

        yield return StartCoroutine("CloseAnimationPanel");
	}

	void ChangeAlpha(float value)
	{
		Text.GetComponent<UITexture>().alpha = value;
	}

	IEnumerator CloseAnimationPanel()
	{
        yield return new WaitForSeconds(1.0f);
        yield return null;
	}

	void OnDisable()
	{
		if (upgradeFX_Trriger != null && upgradeFX_Trriger.activeInHierarchy)
		{
			upgradeFX_Trriger.SetActive(false);
		}

		if (TempCharacter != null && TempCharacter.gameObject.activeInHierarchy)
		{
			// Destroying the illustration here keeps it from remaining under Illust once the panel
			// is hidden.
			Destroy(TempCharacter.gameObject);
		}
	}

	public void CloseUpgrade()
	{
		transform.root.BroadcastMessage("HeroDataRefresh", index);
		// DontRequireReceiver is passed here as the message argument.
		transform.root.BroadcastMessage("Touched_Collider", SendMessageOptions.DontRequireReceiver);
		// The popup is found by its instantiated name "UpgradePopupRoot_hero(Clone)".
		GameObject.Find("UpgradePopupRoot_hero(Clone)").SendMessage("CloseUpgradePopup");
	}
}
