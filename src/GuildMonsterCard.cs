/*
 * Displays one recycled card in a horizontally scrolling monster list and maps the card's position
 * to a list entry. Each card object's name is its slot number and currentIndexModifier counts
 * pages of ten, so the entry shown is the modifier times ten plus the name. SetData attaches the
 * list and paints the card. PositionChecker moves the card a page forward or back when it leaves
 * the visible range, and PrintLabel fills the textures, stars and labels. Each repaint also passes
 * the entry to the DefenceMonsterCardDrag on the same object, so a drag carries the monster being
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildMonsterCard : MonoBehaviour
{
	public List<GuildDefenceMonster> Data;

	private float leftToleranceX = -10f;

	private float rightToleranceX = 11f;

	/// <summary>
	/// Local x spacing between consecutive entries; a card showing entry n sits at n times this
	/// value.
	/// </summary>
	private float cardToCardDistance = 180f;

	private int currentIndex;

	/// <summary>
	/// Public because a party slot reads it on drop to work out which entry the dropped card shows.
	/// </summary>
	public int currentIndexModifier;

	public UITexture gradeTexture;

	public UI2DSprite illust;

	public UILabel _name;

	public UILabel hp;

	public UILabel attack;

	public UILabel size;

	public UITexture attributeTexture;

	public GameObject[] stars;

	public UILabel username;

	public UILabel size2;

	public UILabel sizeText;

	public Texture gradeFrame1;

	public Texture gradeFrame2;

	public Texture gradeFrame3;

	public Texture gradeFrame4;

	public Texture gradeFrame5;

	public Texture grade1;

	public Texture grade2;

	public Texture grade3;

	public Texture grade4;

	public Texture grade5;

	public Texture fireAttribute;

	public Texture waterAttribute;

	public Texture windAttribute;

	public Texture lightAttribute;

	public Texture darkAttribute;

	public UIWidget BasicLabel;

	public UIWidget MpLabel;

	/// <summary>
	/// False while a repaint is in progress. PositionChecker does nothing until PrintedComplete
	/// sets it again, 0.15 seconds after PrintLabel.
	/// </summary>
	public bool Printed;

	private void OnDisable()
	{
		// With the list cleared, PositionChecker returns at once until SetData runs again.
		this.Data = null;
	}

	public void PositionChecker()
	{
		if (this.Data == null || !base.gameObject.activeInHierarchy || !this.Printed)
		{
			return;
		}
		// Repeats until the card is inside the tolerance band or no further page exists, so a fast
		// scroll can jump several pages in one call. Take card "4" on page 0 with 25 entries and x
		// below -10. It moves to entry 14 at local x 2520, and if it is still left of -10, to
		// entry 24 at 4320. Entry 34 would be past the end, so it stops there.
		while (true)
		{
			if (base.transform.position.x < this.leftToleranceX && this.currentIndex + 10 < this.Data.Count)
			{
				this.currentIndexModifier++;
				this.currentIndex = this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name);
				base.transform.localPosition = new Vector3((float)this.currentIndex * this.cardToCardDistance, 0f, 0f);
				this.Printed = false;
				base.GetComponent<DefenceMonsterCardDrag>().currentMonsterDataIs(this.Data[this.currentIndex]);
				continue;
			}
			// Moving back a page needs x to be right of 11 and the page to be above zero.
			if (base.transform.position.x <= this.rightToleranceX || this.currentIndexModifier <= 0)
			{
				break;
			}
			this.currentIndexModifier--;
			this.currentIndex = this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name);
			base.transform.localPosition = new Vector3((float)this.currentIndex * this.cardToCardDistance, 0f, 0f);
			this.Printed = false;
			base.GetComponent<DefenceMonsterCardDrag>().currentMonsterDataIs(this.Data[this.currentIndex]);
		}
		if (!this.Printed)
		{
			this.PrintLabel();
		}
	}

	private void PrintedComplete()
	{
		this.Printed = true;
	}

	/// <summary>
	/// The modifier is kept from earlier, so a new list appears at the current scroll page, or at
	/// the last page that still holds this slot's item. Slots with no item at page zero are hidden.
	/// </summary>
	public void SetData(List<GuildDefenceMonster> MonsterCardData)
	{
		this.Data = MonsterCardData;
		this.currentIndex = Convert.ToInt32(base.gameObject.name) + this.currentIndexModifier * 10;
		while (this.currentIndex >= this.Data.Count && this.currentIndexModifier > 0)
		{
			this.currentIndexModifier--;
			this.currentIndex -= 10;
			// For example, with 12 entries, card "5" on page 1 gives index 15, which is out of
			// range. It therefore drops to page 0, index 5, local x 900.
			base.transform.localPosition = new Vector3((float)this.currentIndex * this.cardToCardDistance, 0f, 0f);
		}
		if (Convert.ToInt32(base.gameObject.name) >= this.Data.Count)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.GetComponent<DefenceMonsterCardDrag>().currentMonsterDataIs(this.Data[this.currentIndex]);
		this.PrintLabel();
	}

	public void RemoveData()
	{
		if (base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(false);
		}
		this.Data = null;
	}

	private void PrintLabel()
	{
		// An index outside the list returns early and leaves the previous look in place.
		if (this.currentIndex >= this.Data.Count || this.currentIndex < 0)
		{
			return;
		}
		// A grade outside 1 to 5 leaves the frame and badge textures unchanged.
		switch (this.Data[this.currentIndex].grade)
		{
		case 1:
			base.GetComponent<UITexture>().mainTexture = this.gradeFrame1;
			break;
		case 2:
			base.GetComponent<UITexture>().mainTexture = this.gradeFrame2;
			break;
		case 3:
			base.GetComponent<UITexture>().mainTexture = this.gradeFrame3;
			break;
		case 4:
			base.GetComponent<UITexture>().mainTexture = this.gradeFrame4;
			break;
		case 5:
			base.GetComponent<UITexture>().mainTexture = this.gradeFrame5;
			break;
		}
		switch (this.Data[this.currentIndex].grade)
		{
		case 5:
			this.gradeTexture.mainTexture = this.grade5;
			break;
		case 4:
			this.gradeTexture.mainTexture = this.grade4;
			break;
		case 3:
			this.gradeTexture.mainTexture = this.grade3;
			break;
		case 2:
			this.gradeTexture.mainTexture = this.grade2;
			break;
		case 1:
			this.gradeTexture.mainTexture = this.grade1;
			break;
		}
		// Assumes at least five star objects. All stars are hidden first, then the switch falls
		// through from the grade down to 1, so grade 3 shows stars 0, 1 and 2.
		for (int i = 0; i < 5; i++)
		{
			if (this.stars[i].activeInHierarchy)
			{
				this.stars[i].SetActive(false);
			}
		}
		switch (this.Data[this.currentIndex].grade)
		{
		case 5:
			this.stars[4].SetActive(true);
			goto case 4;
		case 4:
			this.stars[3].SetActive(true);
			goto case 3;
		case 3:
			this.stars[2].SetActive(true);
			goto case 2;
		case 2:
			this.stars[1].SetActive(true);
			goto case 1;
		case 1:
			this.stars[0].SetActive(true);
			break;
		}
		switch (this.Data[this.currentIndex].attribute)
		{
		case Type_Attribute.Fire:
			this.attributeTexture.mainTexture = this.fireAttribute;
			break;
		case Type_Attribute.Water:
			this.attributeTexture.mainTexture = this.waterAttribute;
			break;
		case Type_Attribute.Wind:
			this.attributeTexture.mainTexture = this.windAttribute;
			break;
		case Type_Attribute.Light:
			this.attributeTexture.mainTexture = this.lightAttribute;
			break;
		case Type_Attribute.Dark:
			this.attributeTexture.mainTexture = this.darkAttribute;
			break;
		}
		this.illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Rectangle, this.Data[this.currentIndex].illustId);
		this._name.text = this.Data[this.currentIndex].name;
		this.hp.text = this.Data[this.currentIndex].hp.ToString();
		this.attack.text = this.Data[this.currentIndex].attack.ToString();
		this.size.text = this.Data[this.currentIndex].size.ToString();
		this.username.text = this.Data[this.currentIndex].ownerName;
		this.size2.text = this.Data[this.currentIndex].size.ToString();
		this.sizeText.text = this.Data[this.currentIndex].sizeText;
		base.GetComponent<DefenceMonsterCardDrag>().currentMonsterDataIs(this.Data[this.currentIndex]);
		base.SendMessage("SetLabelColor", this.Data[this.currentIndex].grade);
		base.GetComponent<WidgetEnableAnimation>().StartAnimation(false);
		// Printed stays false until this delayed call, which holds off paging while the enable
		// animation runs.
		base.Invoke("PrintedComplete", 0.15f);
	}

	public void Touched_Card()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
	}

	public void ChangeLabel(int type)
	{
		this.BasicLabel.GetComponent<UIWidget>().alpha = 0f;
		this.MpLabel.GetComponent<UIWidget>().alpha = 0f;
		// Type 1 shows the basic label and type 2 the Mp label; any other value leaves both
		// transparent.
		switch (type)
		{
		case 1:
			this.BasicLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		case 2:
			this.MpLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		}
	}
}
