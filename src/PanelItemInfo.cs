using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a 0..1 value on a slider and as a percent.
/// </summary>
public class PanelItemInfo : MonoBehaviour {

    public Slider slider;
    public Text valueText;

    public void SetValue(float value) {
        slider.value = value;
        // e.g. 0.42 shows as 42%.
        valueText.text = Mathf.RoundToInt(value * 100f) + "%";
    }
}
