/*
 * Fills one guild-applicant card (leader illustration, grade frame, name, level and a relative
 * "last logon" text) from ApplicantData, and lets its two buttons broadcast a cancel or confirm
 * for that applicant. ApplicantDataIs must run before either button is pressed, since both read
 * Data.uniqueId.
 */
using UnityEngine;
using System.Text;

public class ApplicantPrefab : MonoBehaviour 
{
	private ApplicantData Data;

	public UITexture frame;

	public UI2DSprite leaderIllust;

	public UILabel applicantName;

	public UILabel applicantLevel;

	public UILabel time;

	private string timeText;

	public Texture grade1FrameTexture;
	public Texture grade2FrameTexture;
	public Texture grade3FrameTexture;
	public Texture grade4FrameTexture;
	public Texture grade5FrameTexture;

	/// <summary>
	/// Stores the data, then sets every widget; the frame is picked by leaderGrade and the time
	/// label by the largest unit that fits.
	/// </summary>
	private void ApplicantDataIs(ApplicantData data)
	{
		Data = data;
		
		leaderIllust.sprite2D = ResourceManager.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, Data.leaderIllustId);

		// A grade outside 1–5 matches no case and leaves the frame texture as it was.
		switch(data.leaderGrade)
		{
		case 1:
			frame.mainTexture = grade1FrameTexture;
			break;
		case 2:
			frame.mainTexture = grade2FrameTexture;
			break;
		case 3:
			frame.mainTexture = grade3FrameTexture;
			break;
		case 4:
			frame.mainTexture = grade4FrameTexture;
			break;
		case 5:
			frame.mainTexture = grade5FrameTexture;
			break;
		}
		
		applicantName.text = Data.name;
		
		applicantLevel.text = "Level : " + Data.lv.ToString();

		// Each matching branch below replaces sb with a new builder; at 365 days or more no branch
		// matches, sb stays empty and the label is cleared.
		StringBuilder sb = new StringBuilder();
		sb.Remove(0, sb.Length);

		if(Util.Timestamp.ToTimeSpanSeconds(Data.lastLogonTime) < 60)
		{
			sb = new StringBuilder(Util.Timestamp.ToTimeSpanSeconds(Data.lastLogonTime).ToString());
			sb.Append(" Second ago");
		}
		else if(Util.Timestamp.ToTimeSpanMinutes(Data.lastLogonTime) < 60)
		{
			sb = new StringBuilder(Util.Timestamp.ToTimeSpanMinutes(Data.lastLogonTime).ToString());
			sb.Append(" Minute ago");
		}
		else if(Util.Timestamp.ToTimeSpanHours(Data.lastLogonTime) < 24)
		{
			sb = new StringBuilder(Util.Timestamp.ToTimeSpanHours(Data.lastLogonTime).ToString());
			sb.Append(" Hour ago");
		}
		else if(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) < 30)
		{
			sb = new StringBuilder(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime).ToString());
			sb.Append(" Day ago");
		}
		else if(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) < 365)
		{
			// Once days / 30 exceeds 11 the text switches to years: 362 days gives 362 / 30 above
			// 11, then (int)(362 / 360) = 1, so "1 Year ago".
			if(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 30  > 11)
			{
				int time = (int)(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 360);
				// Raises a zero result to 1 so the label never reads "0 Year ago".
				if(time == 0)
				{
					time = 1;
				}
				
				sb = new StringBuilder(time.ToString());
				sb.Append(" Year ago");
			}
			else
			{
				sb = new StringBuilder((Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 30).ToString());
				// Example: 95 days divided by 30 gives 3, shown as "3 Month ago".
				sb.Append(" Month ago");
			}
		}

		this.time.text = sb.ToString();
	}

	public void Touched_nix()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Sent to every object under the root, carrying the applicant's uniqueId rather than the
		// card itself.
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.CancelApplicant.ToString(), Data.uniqueId);
	}

	public void Touched_confirm()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.ConfirmApplicant.ToString(), Data.uniqueId);
	}
}
