/*
 * One reusable guild card in a scrolled list. Its GameObject name is parsed as an integer slot,
 * and it shows entry slot + 7 × currentIndexModifier. When it scrolls past the top or bottom
 * tolerance, it shifts by 7 entries and moves to that entry's row, so a few cards can cover a long
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildTagPrefab : MonoBehaviour 
{
	public GameObject Container;
	
	private List<GuildSearchResultData> Data;

	private int currentIndexModifier;

	public float topTolerancePositionY;

	public float bottomTolerancePositionY;

	public float cardToCardDistance;

	public UITexture gradeFrame;

	public UI2DSprite guildMastersLeaderCardIllust;

	public UILabel guildName;

	public UILabel guildMastersName;

	public UILabel memberCount;

	public UILabel policy;

	public Texture grade1FrameTexture;
	public Texture grade2FrameTexture;
	public Texture grade3FrameTexture;
	public Texture grade4FrameTexture;
	public Texture grade5FrameTexture;

	public GameObject signupConfirmPopupPrefab;

	public GameObject UIRoot;

	private void PrintGuildCards(List<GuildSearchResultData> data)
	{
		Data = data;

		// A slot at or past the list length is hidden; with 3 entries, slot 5 hides. The name must
		// parse as an int or Convert throws.
		if(System.Convert.ToInt32(gameObject.name) >= data.Count)
		{
			if(gameObject.activeInHierarchy == true)
				gameObject.SetActive(false);

			return;
		}

		 	
		gameObject.SetActive(true);

		// currentIndexModifier is reset here, so a new list starts from its first block of rows.
		currentIndexModifier = 0;
		PrintLabel(currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name));

	}

	public void PositionChecker()
	{
		if(transform.position.y > topTolerancePositionY)
		{
			// Example: slot 2, modifier 0, 20 entries: 1 × 7 + 2 = 9 < 20, so the card shows entry
			// 9 and moves to y = -1530.
			if((currentIndexModifier + 1) * 7 + System.Convert.ToInt32(gameObject.name) < Data.Count)
			{
				currentIndexModifier++;
				PrintLabel(currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name));
			}
		}
		else if(transform.position.y < bottomTolerancePositionY)
		{
			// Never moves back below modifier 0.
			if(currentIndexModifier > 0)
			{
				if((currentIndexModifier - 1) * 7 + System.Convert.ToInt32(gameObject.name) < Data.Count)
				{
					currentIndexModifier--;
					PrintLabel(currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name));
					
				}
			}

		}
	}

	private void PrintLabel(int dataIndex)
	{
		// With an empty list, returns before touching labels or position.
		if(Data.Count <= dataIndex)
		{
			if(Data.Count == 0)
			{
				return;
			}
		}

		// A guild named "0" hides the card's content but still repositions it.
		if(Data[dataIndex].guildName.Equals("0") == false)
		{
			Container.SetActive(true);

					
			guildName.text = Data[dataIndex].guildName;

			guildMastersName.text = "Master : " + Data[dataIndex].guildMastersName;

			memberCount.text = "Member : " + Data[dataIndex].memberCount.ToString();
			
			policy.text = "Policy : " + Data[dataIndex].policy;
			// Grades outside 1–5 keep whatever frame the card last showed.
			switch(Data[dataIndex].leaderCardGrade)
			{
			case 1:
				gradeFrame.mainTexture = grade1FrameTexture;
				break;
			case 2:
				gradeFrame.mainTexture = grade2FrameTexture;
				break;
			case 3:
				gradeFrame.mainTexture = grade3FrameTexture;
				break;
			case 4:
				gradeFrame.mainTexture = grade4FrameTexture;
				break;
			case 5:
				gradeFrame.mainTexture = grade5FrameTexture;
				break;
			}
			
			guildMastersLeaderCardIllust.sprite2D = ResourceManager.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, Data[dataIndex].guildMastersLeaderCardIllustId);

			
		}
		else
		{
			if(Container.activeInHierarchy == true)
				Container.SetActive(false);
		}

		SetPositionY(currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name));
	}

	private void SetPositionY(int pos)
	{
		// Rows are 170 units apart going down: index 9 gives y = -1530.
		transform.localPosition = new Vector3(0, pos * -170, 0);
	}

	public void Touched_infoButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Uses the same index formula as the displayed entry.
		transform.root.BroadcastMessage("DetailPopupDataIs", Data[currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name)]);
	}

	public void Touched_signUpButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// The callback recomputes the index when answered, so it uses whatever entry the card
		// shows at that moment.
		PopupManager.Instance.ShowMessage("Will you join " + Data[currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name)].guildName + "?",
		                                  PopupTitle.None, 
		                                  PopupType.YesOrNo, 
		                                  Touched_guildJoinConfirm,
		                                  null);
	}

	private void Touched_guildJoinConfirm(bool yes)
	{
		if(yes)
		{
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.SignUpGuild.ToString(), Data[currentIndexModifier * 7 + System.Convert.ToInt32(gameObject.name)].guildUniqueId);
		}
	}
}
