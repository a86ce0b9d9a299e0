/*
 * Shows guild material count and gp out of 300; the gauge fill is gp × 0.0033.
 */
using UnityEngine;

public class GuildResourcePanel : MonoBehaviour 
{
	public UILabel GuildMaterialCount;
	public UILabel BpPoint;
	public UITexture GuildPointGauge;

	void GuildResourceIs(GuildMainData data)
	{
		GuildMaterialCount.text = data.guildMaterial.ToString();
		BpPoint.text = data.gp.ToString() + "/300";
		// Example: gp 150 gives 0.495.
		GuildPointGauge.fillAmount = (float)data.gp * 0.0033f;
	}
}
