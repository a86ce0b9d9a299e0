/*
 * Recolors a set of NGUI labels by card grade, setting each label's text color and effect color
 * from the inspector pair for that grade.
 */
using UnityEngine;

public class CommonLabelColorChanger_grade : MonoBehaviour
{
    /// <summary>
    /// Every entry must be non-null; a null entry throws when the loop reaches it, after the
    /// earlier labels have already been recolored.
    /// </summary>
    public UILabel[] labels;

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

    /// <summary>
    /// Grade must be 1 to 5, and any other value matches no case and leaves every label unchanged.
    /// The switch sits inside the loop, so e.g. grade 3 gives all labels grade3FontColor and
    /// grade3BorderColor.
    /// </summary>
    public void SetLabelColor(int grade)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            switch (grade)
            {
                case 1:
                    {
                        labels[i].color = grade1FontColor;
                        labels[i].effectColor = grade1BorderColor;
                        break;
                    }

                case 2:
                    {
                        labels[i].color = grade2FontColor;
                        labels[i].effectColor = grade2BorderColor;
                        break;
                    }

                case 3:
                    {
                        labels[i].color = grade3FontColor;
                        labels[i].effectColor = grade3BorderColor;
                        break;
                    }

                case 4:
                    {
                        labels[i].color = grade4FontColor;
                        labels[i].effectColor = grade4BorderColor;
                        break;
                    }

                case 5:
                    {
                        labels[i].color = grade5FontColor;
                        labels[i].effectColor = grade5BorderColor;
                        break;
                    }
            }
        }
    }
}
