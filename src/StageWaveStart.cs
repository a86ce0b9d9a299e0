/*
 * Drives the wave-start notice panel. Ready shows the screen at half alpha with the text hidden.
 * Action reveals the text, plays the scale and alpha tweens and shows the current and maximum wave
 * numbers as textures. Reset rewinds and disables both tweens, and FinishAction broadcasts
 * FinishActionWaveNotice to the root hierarchy.
 */
using UnityEngine;

public class StageWaveStart : MonoBehaviour
{
    public UITexture CurrentNumber;
    public UITexture MaxNumber;
    public GameObject Screen;
    public GameObject Text;
    public Texture[] NumberList;

    public int CurrentWaveIndex { get; set; }
    public int MaxWaveIndex { get; set; }

    private void Start()
    {
        Reset();
    }

    public void Action()
    {
        Text.SetActive(true);

        GetComponent<TweenScale>().enabled = true;
        GetComponent<TweenScale>().PlayForward();

        Screen.GetComponent<TweenAlpha>().enabled = true;
        Screen.GetComponent<TweenAlpha>().PlayForward();

		// An index of 10 or more keeps the texture already shown; below that it indexes NumberList
		// directly, e.g. wave 3 shows NumberList[3].
		if( 10 > CurrentWaveIndex )
        	CurrentNumber.mainTexture = NumberList[CurrentWaveIndex];

		if( 10 > MaxWaveIndex )
        	MaxNumber.mainTexture = NumberList[MaxWaveIndex];
    }

    public void Reset()
    {
        // Rewinds before disabling, so the next Action starts both tweens from their beginning
        // values.
        GetComponent<TweenScale>().ResetToBeginning();
        Screen.GetComponent<TweenAlpha>().ResetToBeginning();

        GetComponent<TweenScale>().enabled = false;
        Screen.GetComponent<TweenAlpha>().enabled = false;
    }

    public void Ready()
    {
        Screen.SetActive(true);
        Screen.GetComponent<UITexture>().alpha = 0.5f;
        Text.SetActive(false);
    }

    public void FinishAction()
    {
        transform.root.BroadcastMessage(MessageID.StageMsg.FinishActionWaveNotice.ToString());
    }
}
