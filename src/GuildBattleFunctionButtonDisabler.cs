/*
 * Greys out and disables a guild battle action button when the user's GP is below that action's
 * cost. On Start it copies the cost for its button type from the popup two parents up: the attack
 * popup for Attack, or the utility popup for Pray and Support. Each time the button is enabled, it
 * re-checks the GP shortly afterwards and swaps between the blue and gray textures.
 */
using UnityEngine;

public class GuildBattleFunctionButtonDisabler : MonoBehaviour {

	public enum guildBattleFunctionType
	{
		None,
		Pray,
		Support,
		Attack
	}

	public int AttackGp;
	public int SupportGp;
	public int PrayGp;

	/// <summary>
	/// None, or any unlisted type, leaves the button as it is.
	/// </summary>
	public guildBattleFunctionType buttonType;

	public Texture blueTexture;
	public Texture grayTexture;

	void Start() {
		switch(buttonType) {

			case guildBattleFunctionType.Attack :
				AttackGp = transform.parent.transform.parent.GetComponent<GuildBattleAttackPopup>().attackConsumeGp;
				break;

			case guildBattleFunctionType.Support :
				SupportGp = transform.parent.transform.parent.GetComponent<GuildBattleUtilityPopup>().supportPoint;
				break;

			case guildBattleFunctionType.Pray :
				PrayGp = transform.parent.transform.parent.GetComponent<GuildBattleUtilityPopup>().prayPoint;
				break;

			default :
				break;
		}	
	}

	public void OnEnable() {

		// On first enable OnEnable runs before Start, so the slight delay lets Start copy the cost
		// before it is compared.
		Invoke("ChangeButtonState", 0.01f);
	}

	private void ChangeButtonState() {

		switch (buttonType) {

			case guildBattleFunctionType.Support:

				// Only a balance strictly below the cost disables the button. For example, 4 GP
				// against a cost of 5 greys it out, while 5 GP keeps it blue.
				if(Singleton<UserManager>.Instance.UserData.Gp < SupportGp) {

					GetComponent<UITexture>().mainTexture = grayTexture;
					GetComponent<BoxCollider>().enabled = false;

				} else {
	
					GetComponent<UITexture>().mainTexture = blueTexture;
					GetComponent<BoxCollider>().enabled = true;
				}

				break;
				
			case guildBattleFunctionType.Pray:

				if(Singleton<UserManager>.Instance.UserData.Gp < PrayGp) {

					GetComponent<UITexture>().mainTexture = grayTexture;
					GetComponent<BoxCollider>().enabled = false;
					
				} else {

					GetComponent<UITexture>().mainTexture = blueTexture;
					GetComponent<BoxCollider>().enabled = true;
				}

				break;

			case guildBattleFunctionType.Attack:

				if(Singleton<UserManager>.Instance.UserData.Gp < AttackGp) {

					GetComponent<UITexture>().mainTexture = grayTexture;
					GetComponent<BoxCollider>().enabled = false;
					
				} else {

					GetComponent<UITexture>().mainTexture = blueTexture;
					GetComponent<BoxCollider>().enabled = true;
				}

				break;

			default :
				break;
		}
				
	}
}//class
