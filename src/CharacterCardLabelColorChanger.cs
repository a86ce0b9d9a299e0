/*
 * Colors every label in the labels array with yellowColor when SetlabelColorYellow is received.
 */
using UnityEngine;

public class CharacterCardLabelColorChanger : MonoBehaviour 
{
	public UILabel[] labels;
	public Color yellowColor;

	public void SetlabelColorYellow()
	{
		for(int i=0;i<labels.Length;i++)
		{
			labels[i].color = yellowColor;
		}
	}
}
