/*
 * Shows a 0 to 1 slider value as a rounded percentage in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour {
    public void UpdateLabel(float value) {
        Text text = GetComponent<Text>();
        if (text != null) {
            // RoundToInt rounds halves to even, so 0.125 gives 12%.
            text.text = Mathf.RoundToInt(value * 100.0f) + "%";
        }
    }
}
