/*
 * Plays an evolution reveal. It hides the illustration, light and text objects and loads the
 * card's illustration texture. It then chains coroutines that show each object in turn, each
 * bouncing down from triple size. Each step waits for its tween before starting the next, and the
 * chain ends after a further one-second wait.
 */
using UnityEngine;
using System.Collections;

public class EvolutionAnim : MonoBehaviour {

	public GameObject Illust;

	public GameObject Light;

	public GameObject Text;

	/// <summary>
	/// Length in seconds of each tween and of the wait that follows it, so the whole chain takes 3
	/// × 0.7 + 1 = 3.1 s.
	/// </summary>
	private float AnimTime = 0.7f;

	public void SetEvolveAnimation(string id)
	{
		Illust.SetActive (false);
		Light.SetActive (false);
		Text.SetActive (false);

		Illust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.CardIllustration,id.ToString ());

		StartCoroutine (CharacterIllustAnim ());
	}

	IEnumerator CharacterIllustAnim()
	{
		Illust.SetActive (true);
		// Scale is reset to 1 first because ScaleFrom animates from the given scale back to the
		// current one, so a leftover scale would become the end point.
		Illust.transform.localScale = new Vector3 (1, 1, 1);
		Hashtable hash = new Hashtable ();
		hash.Add ("easetype", iTween.EaseType.easeOutBounce);
		hash.Add ("scale", new Vector3 (3, 3, 1));
		hash.Add ("time", AnimTime);
		iTween.ScaleFrom (Illust, hash);
				
		yield return new WaitForSeconds (AnimTime);

		yield return StartCoroutine (LightAnim ());

	}

	IEnumerator LightAnim()
	{
		Light.SetActive (true);
		Light.transform.localScale = new Vector3 (1, 1, 1);
		Hashtable hash = new Hashtable ();
		hash.Add ("easetype", iTween.EaseType.easeOutBounce);
		hash.Add ("scale", new Vector3 (3, 3, 1));
		hash.Add ("time", AnimTime);
		iTween.ScaleFrom (Light, hash);

		yield return new WaitForSeconds (AnimTime);

		yield return StartCoroutine (TextAnim ());
	}

	IEnumerator TextAnim()
	{
		Text.SetActive (true);
		Text.transform.localScale = new Vector3 (1, 1, 1);
		Hashtable hash = new Hashtable ();
		hash.Add ("easetype", iTween.EaseType.easeOutBounce);
		hash.Add ("scale", new Vector3 (3, 3, 1));
		hash.Add ("time", AnimTime);
		iTween.ScaleFrom (Text, hash);

		yield return new WaitForSeconds (AnimTime);

		yield return StartCoroutine (CloseAnimationPanel ());
	}

	IEnumerator CloseAnimationPanel()
	{
		yield return new WaitForSeconds (1.0f);

		yield return null;
	}
}
