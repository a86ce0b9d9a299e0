/*
 * Displays one recycled card in the scrolling list of shared defence candidates. It pages like the
 * guild monster card: the object's name is the slot, currentIndexModifier is the page, and the
 * entry shown is page times ten plus slot. SetData borrows the list from a
 * GuildDefenceCandidateMonsterManager, and PositionChecker pages the card as it scrolls past the
 * edges. PrintLabel paints the card, and Touched_Card broadcasts the unique id of the monster
 * shown as the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildSharedMonsterCandidateCard : MonoBehaviour
{
	private List<GuildDefenceMonster> Data;

	private float leftToleranceX = -10f;

	private float rightToleranceX = 11f;

	private int currentIndexModifier;

	private int currentIndex;

	public UITexture gradeTexture;

	public UI2DSprite illust;

	public UILabel _name;

	public UILabel hp;

	public UILabel attack;

	public UILabel size;

	public GameObject[] stars;

	public UILabel username;

	public UILabel size2;

	public UILabel sizeText;

	public Texture fireFrame;

	public Texture waterFrame;

	public Texture windFrame;

	public Texture lightFrame;

	public Texture darkFrame;

	public Texture grade1;

	public Texture grade2;

	public Texture grade3;

	public Texture grade4;

	public Texture grade5;

	public float cardToCardDistance;

	public UIWidget BasicLabel;

	public UIWidget MpLabel;

	/// <summary>
	/// Cleared when a repaint starts and set 0.15 seconds later by PrintedComplete; PositionChecker
	/// waits for it.
	/// </summary>
	public bool Printed;

	private void OnDisable()
	{
		this.Data = null;
	}

	public void PositionChecker()
	{
		if (this.Data == null || !base.gameObject.activeInHierarchy || !this.Printed)
		{
			return;
		}
		// A card left of -10 moves forward while an entry ten further on exists, and a card right
		// of 11 moves back while its page is above zero. Entries are 185 local units apart. Card
		// "2" with 30 entries, scrolled left, steps to entry 12 at x 2220, then to entry 22 at x
		// 4070, and stops because entry 32 is past the end.
		while (true)
		{
			if (base.transform.position.x < this.leftToleranceX && this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name) + 10 < this.Data.Count)
			{
				this.currentIndexModifier++;
				this.currentIndex = this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name);
				this.Printed = false;
				base.transform.localPosition = new Vector3((float)this.currentIndex * 185f, 0f, 0f);
				continue;
			}
			if (base.transform.position.x <= this.rightToleranceX || this.currentIndexModifier <= 0)
			{
				break;
			}
			this.currentIndexModifier--;
			this.currentIndex = this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name);
			this.Printed = false;
			base.transform.localPosition = new Vector3((float)this.currentIndex * 185f, 0f, 0f);
		}
		if (!this.Printed)
		{
			this.PrintLabel(this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name));
		}
	}

	/// <summary>
	/// Repaints the current entry even while Printed is false.
	/// </summary>
	public void ForceRefreshLabel()
	{
		if (this.Data == null || !base.gameObject.activeInHierarchy)
		{
			return;
		}
		this.PrintLabel(this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name));
	}

	public void SetData(GameObject obj)
	{
		// The list is taken only when none is held. OnDisable clears it, so a fresh list is picked
		// up after the card has been disabled.
		if (this.Data == null)
		{
			this.Data = obj.GetComponent<GuildDefenceCandidateMonsterManager>().MonsterCardData;
		}
		if (Convert.ToInt32(base.gameObject.name) >= this.Data.Count)
		{
			base.gameObject.SetActive(false);
			return;
		}
		// Paints the entry at the slot's own number, whatever page the card is on.
		this.PrintLabel(Convert.ToInt32(base.gameObject.name));
	}

	private void PrintLabel(int pos)
	{
		// Only the upper bound of pos is checked.
		if (pos >= this.Data.Count)
		{
			return;
		}
		base.GetComponent<CommonLabelColorChanger_grade>().SetLabelColor(this.Data[pos].grade);
		// The frame here follows the attribute, and a grade outside 1 to 5 leaves the badge as it
		// was.
		switch (this.Data[pos].attribute)
		{
		case Type_Attribute.Fire:
			base.GetComponent<UITexture>().mainTexture = this.fireFrame;
			break;
		case Type_Attribute.Water:
			base.GetComponent<UITexture>().mainTexture = this.waterFrame;
			break;
		case Type_Attribute.Wind:
			base.GetComponent<UITexture>().mainTexture = this.windFrame;
			break;
		case Type_Attribute.Light:
			base.GetComponent<UITexture>().mainTexture = this.lightFrame;
			break;
		case Type_Attribute.Dark:
			base.GetComponent<UITexture>().mainTexture = this.darkFrame;
			break;
		}
		switch (this.Data[pos].grade)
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
		// StarsReset hides the stars from index grade up to 4, and the fall-through below shows
		// the rest. Grade 2 hides stars 2, 3 and 4 and shows stars 0 and 1.
		this.StarsReset(this.Data[pos].grade);
		switch (this.Data[pos].grade)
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
		this.illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Rectangle, this.Data[pos].illustId);
		this._name.text = this.Data[pos].name;
		this.hp.text = this.Data[pos].hp.ToString();
		this.attack.text = this.Data[pos].attack.ToString();
		this.size.text = this.Data[pos].size.ToString();
		this.username.text = this.Data[pos].ownerName;
		this.size2.text = this.Data[pos].size.ToString();
		this.sizeText.text = this.Data[pos].sizeText;
		base.GetComponent<WidgetEnableAnimation>().StartAnimation(false);
		base.Invoke("PrintedComplete", 0.15f);
	}

	private void StarsReset(int grade)
	{
		for (int i = grade; i < 5; i++)
		{
			this.stars[i].SetActive(false);
		}
	}

	private void PrintedComplete()
	{
		this.Printed = true;
	}

	private void SetPosition(int position)
	{
	}

	public void Touched_Card()
	{
		// The selection uses the same page-times-ten-plus-slot index as the display, so it names
		// the monster on the card.
		base.transform.root.BroadcastMessage(MessageID.GuildUIMsg.SelectDefenceMonster.ToString(), this.Data[this.currentIndexModifier * 10 + Convert.ToInt32(base.gameObject.name)].uniqueId);
		base.transform.root.BroadcastMessage("Touched_monsterCard");
	}

	public void ChangeLabel(int type)
	{
		this.BasicLabel.alpha = 0f;
		this.MpLabel.alpha = 0f;
		// Type 1 shows BasicLabel and type 2 MpLabel; any other value leaves both hidden.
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
