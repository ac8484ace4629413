using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen shown while a level loads.
/// </summary>
public class LoadingScreen : MonoBehaviour {

    public Slider progressSlider;
    public Text progressText;

    public void Show(bool show) {
        gameObject.SetActive(show);
    }

    public void UpdateProgress(float progress) {
        progressSlider.value = progress;
        // progress runs from 0 to 1; e.g. 0.456 shows as 46%.
        progressText.text = Mathf.RoundToInt(progress * 100f) + "%";
    }
}
