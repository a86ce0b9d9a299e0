/*
 * Recolours a set of labels by character grade, taking the font and effect colours from the
 * Inspector-set pairs for grades 1 to 5.
 */
using UnityEngine;


/// <summary>
/// WorldMap PartyCharacterPop 캐릭터등급에 따른 폰트색 변경
/// 외부에서 폰트 바꿔줌
/// </summary>
public class worldMapPartyCharacterFontColorChanger : MonoBehaviour
{
    public Color32 grade1FontColor;
    public Color32 grade1BorderColor;
    
    public Color32 grade2FontColor;
    public Color32 grade2BorderColor;

    public Color32 grade3FontColor;
    public Color32 grade3BorderColor;

    public Color32 grade4FontColor;
    public Color32 grade4BorderColor;

    public Color32 grade5FontColor;
    public Color32 grade5BorderColor;

    public UILabel[] textArray;

    public void ApplyColor(int grade)
    {
        // Grade 1 colours are the default, so any grade outside 2 to 5, such as 0 or 6, is drawn
        // like grade 1.
        Color32 changeFontColor = grade1FontColor;
        Color32 changeBorderColor = grade1BorderColor;

        switch (grade)
        {
            case 2:
                {
                    changeFontColor = grade2FontColor;
                    changeBorderColor = grade2BorderColor;
                }
                break;
            case 3:
                {
                    changeFontColor = grade3FontColor;
                    changeBorderColor = grade3BorderColor;
                }
                break;
            case 4:
                {
                    changeFontColor = grade4FontColor;
                    changeBorderColor = grade4BorderColor;
                }
                break;
            case 5:
                {
                    changeFontColor = grade5FontColor;
                    changeBorderColor = grade5BorderColor;
                }
                break;
        }

        // Null entries in textArray are skipped. Every other label gets the chosen font colour and
        // effect colour, which NGUI uses for the label's shadow or outline.
        for (int i = 0; i < textArray.Length; i++)
        {
            if (textArray[i] != null)
            {
                textArray[i].color = changeFontColor;
                textArray[i].effectColor = changeBorderColor;
            }
        }
    }
}
