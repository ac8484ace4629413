/*
 * Shows the fuel as a rounded whole number. While enabled, the panel listens to the game-wide
 * OnFuelChange event, and when a player exists it shows stats.Fuel at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's vehicle panel: the fuel and the attachment panel.
/// </summary>
public class VehiclePanel : MonoBehaviour {

    public AttachmentPanel attachmentPanel;
    public Text fuelText;

    private VR_GameSystem gs;

    private void OnEnable() {
        if (gs == null) {
            gs = VR_GameSystem.Inst;
        }
        // OnDisable removes this listener, so enabling the panel again does not add a second one.
        gs.Events.OnFuelChange.AddListener(OnFuelChange);
        if (gs.Player != null) {
            OnFuelChange(gs.stats.Fuel);
        }
    }

    private void OnDisable() {
        if (gs != null) {
            gs.Events.OnFuelChange.RemoveListener(OnFuelChange);
        }
    }

    private void OnFuelChange(float fuel) {
        // For example, 12.6 is shown as 13.
        fuelText.text = Mathf.RoundToInt(fuel).ToString();
    }
}
