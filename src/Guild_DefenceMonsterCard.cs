/*
 * Paints one small defence monster card from a GuildDefenceMonster, or an empty frame when there
 * is none. OnEnable resets the card to the empty look each time it is shown. defMonsterDataIs
 * either fills the illustration, stars, attribute icon, grade frame and stat labels, or returns
 * the card to that empty look.
 */
using UnityEngine;

public class Guild_DefenceMonsterCard : MonoBehaviour
{
	private GuildDefenceMonster Data;

	public GameObject Labels;

	public UI2DSprite illust;

	public UITexture[] Stars;

	public UITexture attributeIcon;

	public UILabel lv;

	public UILabel hp;

	public UILabel size;

	public Texture grade1Texture;

	public Texture grade2Texture;

	public Texture grade3Texture;

	public Texture grade4Texture;

	public Texture grade5Texture;

	public Texture noneFrame;

	public Texture fireIcon;

	public Texture waterIcon;

	public Texture windIcon;

	public Texture lightIcon;

	public Texture darkIcon;

	private void OnEnable()
	{
		base.GetComponent<UITexture>().mainTexture = this.noneFrame;
		this.attributeIcon.alpha = 0f;
		for (int i = 0; i < 5; i++)
		{
			this.Stars[i].alpha = 0f;
		}
	}

	public void defMonsterDataIs(GuildDefenceMonster data)
	{
		this.Data = data;
		// A null unique id is treated as an empty defence position.
		if (data.uniqueId != null)
		{
			this.Labels.SetActive(true);
			this.illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, data.illustId);
			for (int i = 0; i < 5; i++)
			{
				// Star i is visible only when i is below the grade, so grade 4 shows stars 0 to 3
				// and grade 0 shows none.
				this.Stars[i].alpha = (i < data.grade) ? 1f : 0f;
			}
			this.attributeIcon.alpha = 1f;
			switch (data.attribute)
			{
			case Type_Attribute.Fire:
				this.attributeIcon.mainTexture = this.fireIcon;
				break;
			case Type_Attribute.Water:
				this.attributeIcon.mainTexture = this.waterIcon;
				break;
			case Type_Attribute.Wind:
				this.attributeIcon.mainTexture = this.windIcon;
				break;
			case Type_Attribute.Light:
				this.attributeIcon.mainTexture = this.lightIcon;
				break;
			case Type_Attribute.Dark:
				this.attributeIcon.mainTexture = this.darkIcon;
				break;
			}
			// A grade outside 1 to 5 keeps whatever frame was set before, such as the empty frame
			// from OnEnable.
			switch (data.grade)
			{
			case 1:
				base.GetComponent<UITexture>().mainTexture = this.grade1Texture;
				break;
			case 2:
				base.GetComponent<UITexture>().mainTexture = this.grade2Texture;
				break;
			case 3:
				base.GetComponent<UITexture>().mainTexture = this.grade3Texture;
				break;
			case 4:
				base.GetComponent<UITexture>().mainTexture = this.grade4Texture;
				break;
			case 5:
				base.GetComponent<UITexture>().mainTexture = this.grade5Texture;
				break;
			}
			// The lv label receives the attack value.
			this.lv.text = data.attack.ToString();
			this.hp.text = data.hp.ToString();
			this.size.text = data.size.ToString();
		}
		else
		{
			if (this.Labels.activeInHierarchy)
			{
				this.Labels.SetActive(false);
			}
			base.GetComponent<UITexture>().mainTexture = this.noneFrame;
			this.attributeIcon.alpha = 0f;
			for (int j = 0; j < 5; j++)
			{
				this.Stars[j].alpha = 0f;
			}
		}
	}
}
