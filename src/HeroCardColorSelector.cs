/*
 * Gives every label in Labels the font color for a card grade from 1 to 5, with colors set in the
 * inspector; other grades leave the colors as they are. HeroCard.PrintLabelBG calls it.
 */
using UnityEngine;

public class HeroCardColorSelector : MonoBehaviour {

	public Color grade1FontColor;
	public Color grade2FontColor;
	public Color grade3FontColor;
	public Color grade4FontColor;
	public Color grade5FontColor;

	public UILabel[] Labels;

	public void SetLabelColor(int grade) {	
		// One counter serves all cases, and only one case runs per call.
		int i = 0;
		
		switch (grade) {
		case 1:
			for (; i < Labels.Length; i++) {
				Labels[i].color = grade1FontColor;
			}

			break;
		case 2:
			for (; i < Labels.Length; i++) {
				Labels[i].color = grade2FontColor;
			}

			break;
		case 3:
			for (; i < Labels.Length; i++) {
				Labels[i].color = grade3FontColor;
			}

			break;
		case 4:
			for (; i < Labels.Length; i++) {
				Labels[i].color = grade4FontColor;
			}

			break;
		case 5:
			for (; i < Labels.Length; i++) {
				Labels[i].color = grade5FontColor;
			}

			break;
		}

	}
}
