/*
 * Shows one of the player's shared monsters with its stats and starts editing that slot.
 * Touched_EditButton stores the card's slot number on the setting receiver and broadcasts a
 * request for the player's monster list. sharedMonsterDataIs fills the frame, the illustration and
 * the text lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Guild_MyMonsterCard : MonoBehaviour
{
	private GuildDefenceMonster Data;

	public GuildMonsterSettingReceiver PrefabRoot;

	public GameObject labels;

	public UITexture cardFrame;

	public UI2DSprite illust;

	public UILabel _name;

	public UILabel hp;

	public UILabel skin;

	public UILabel attack;

	public UILabel multipleAttack;

	public UILabel size;

	public Texture grade1Texture;

	public Texture grade2Texture;

	public Texture grade3Texture;

	public Texture grade4Texture;

	public Texture grade5Texture;

	public void Touched_EditButton()
	{
		// The object's name must parse as an integer, because it serves as both the selected slot
		// and the request's argument.
		this.PrefabRoot.GetComponent<GuildMonsterSettingReceiver>().SelectedMonster = Convert.ToInt32(base.gameObject.name);
		base.transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestMyMonstersList.ToString(), Convert.ToInt32(base.gameObject.name));
	}

	public void sharedMonsterDataIs(GuildDefenceMonster data)
	{
		// An illustration id of "0" returns before anything changes, leaving the card's previous
		// content and label visibility as they were.
		if (data.illustId.Equals("0"))
		{
			return;
		}
		this.Data = data;
		this.labels.SetActive(true);
		// A grade outside 1 to 5 keeps the frame texture from before.
		switch (data.grade)
		{
		case 1:
			this.cardFrame.mainTexture = this.grade1Texture;
			break;
		case 2:
			this.cardFrame.mainTexture = this.grade2Texture;
			break;
		case 3:
			this.cardFrame.mainTexture = this.grade3Texture;
			break;
		case 4:
			this.cardFrame.mainTexture = this.grade4Texture;
			break;
		case 5:
			this.cardFrame.mainTexture = this.grade5Texture;
			break;
		}
		this.illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square, data.illustId);
		// One builder is reused and cleared with Remove between lines. Each label gets a line such
		// as "- HP : 120" or "- Attack : 45".
		StringBuilder stringBuilder = new StringBuilder(string.Empty);
		this._name.text = data.name;
		stringBuilder.Append("- HP : " + data.hp.ToString());
		this.hp.text = string.Empty + stringBuilder.ToString();
		stringBuilder.Remove(0, stringBuilder.Length);
		stringBuilder.Append("- Skin : " + data.skin);
		this.skin.text = stringBuilder.ToString();
		stringBuilder.Remove(0, stringBuilder.Length);
		stringBuilder.Append("- Attack : " + data.attack);
		this.attack.text = stringBuilder.ToString();
		stringBuilder.Remove(0, stringBuilder.Length);
		stringBuilder.Append("- Cleave : " + data.multipleAttack);
		this.multipleAttack.text = stringBuilder.ToString();
		stringBuilder.Remove(0, stringBuilder.Length);
		// The size line ends with sizeText in parentheses after the numeric size.
		stringBuilder.Append(string.Concat(new object[]
		{
			"- Size : ",
			data.size,
			" (",
			data.sizeText,
			")"
		}));
		this.size.text = stringBuilder.ToString();
	}
}
