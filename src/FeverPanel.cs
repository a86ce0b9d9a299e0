/*
 * Shows the fever count, an experience ratio and current/max AP on a panel, and handles its back
 * button. FeverDataReceiver fills every field from a FeverData. RestoredBattlePoint and
 * UpdateBattlePoint take a two-item list [current, max] and refresh only the AP gauge and label.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeverPanel : MonoBehaviour
{
	public		GameObject	FeverTime;
	public		GameObject	BackButton;
	public		GameObject	ExpGauge;
	public		GameObject	ExpLabel;
	public		GameObject	BpGauge;
	public		GameObject	BpLabel;
	
	public		GameObject	worldmap;
	
	public void FeverDataReceiver(FeverData feverData)
	{
		FeverTime.GetComponent<UILabel>().text = feverData.feverCount.ToString();
		
		// Exp serves as both the percentage text and the fill, so 0.42 shows "42%" and fills 0.42
		// of the gauge.
		ExpLabel.GetComponent<UILabel>().text = feverData.Exp.ToString("0%");
		ExpGauge.GetComponent<UITexture>().fillAmount = feverData.Exp;

		BpLabel.GetComponent<UILabel>().text = string.Empty + feverData.Bp.ToString() + "/" + feverData.MaxBp.ToString();
		// Uses float division: 30 of 60 AP gives a fill of 0.5, where integer division would give
		// 0.
		BpGauge.GetComponent<UITexture>().fillAmount = (float)feverData.Bp / (float)feverData.MaxBp;
	}
	
	private void RestoredBattlePoint(List<int> bpData)
	{
		// After a restore the gauge is shown full whatever the two numbers are; only the label
		// uses them.
		BpGauge.GetComponent<UITexture>().fillAmount = 1;
		BpLabel.GetComponent<UILabel>().text = string.Empty + bpData[0].ToString() + "/" + bpData[1].ToString();
	}
	
	private void UpdateBattlePoint(List<int> bpData)
	{
		BpGauge.GetComponent<UITexture>().fillAmount = (float)bpData[0] / (float)bpData[1];
		BpLabel.GetComponent<UILabel>().text = string.Empty + bpData[0].ToString() + "/" + bpData[1].ToString();
	}
	
	public void Touched_FeverBackbutton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// When the world map is active, the button leaves for the Lobby scene; otherwise it
		// broadcasts ShowWorldmap to return to the map.
		if (worldmap.activeInHierarchy) 
		{
			Application.LoadLevel("Lobby");
		}
		else
		{
			transform.root.BroadcastMessage("ShowWorldmap");
		}
	}
}
