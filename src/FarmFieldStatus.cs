/*
 * Shows the stats of the farm field the player is in, opening on the game system's enter event and
 * closing on its leave event. While open it polls the field every updateTimer seconds and pushes
 * plow quality, water, fertilization, crops and bugs into the panel bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmFieldStatus : MonoBehaviour {

	private FarmField farmField;

	public PanelItemInfo plowQualityInfo;
	public PanelItemInfo waterInfo;
	public PanelItemInfo fertilizationInfo;
	public PanelItemInfo cropsInfo;
	public PanelItemInfo bugInfo;

	private bool show;
	private float currentTime;

	[SerializeField]
	[Tooltip("A gameobject that should be enabled when player is in the TreeArea bounds.")]
	private GameObject FarmFieldAreaUI;

	[Tooltip("Update occurs after this number of seconds.")]
	[SerializeField]
	private float updateTimer;

	private VR_GameSystem gs;

	[SerializeField]
	private float updateTime = 0.5f;

	private void OnEnable() {
		show = false;
		if (gs == null) {
			gs = VR_GameSystem.Inst;
		}
		gs.Events.OnPlayerEnterFarm.AddListener(EnableUI);
		gs.Events.OnPlayerLeaveFarm.AddListener(DisableUI);
		// farmField is cleared only by DisableUI, so if the component is disabled while a field is
		// shown, it reopens the panel for that same field on enable.
		if (farmField != null)
			EnableUI(farmField);
	}

	private void OnDisable() {
		if (gs != null) {
			gs.Events.OnPlayerEnterFarm.RemoveListener(EnableUI);
			gs.Events.OnPlayerLeaveFarm.RemoveListener(DisableUI);
		}
		FarmFieldAreaUI.SetActive(false);
		CancelInvoke();
	}

	private void EnableUI(FarmField field) {
		if (!FarmFieldAreaUI.activeSelf) {
			farmField = field;
			FarmFieldAreaUI.SetActive(true);
			InvokeRepeating("UpdatePanel", 0f, updateTimer);
		}
	}

	private void DisableUI(FarmField area) {
		if (FarmFieldAreaUI.activeSelf) {
			farmField = null;
			FarmFieldAreaUI.SetActive(false);
			CancelInvoke();
		}
	}

	/// <summary>
	/// Needs farmField to be set. This holds while the repeating call runs, because DisableUI
	/// cancels it when it clears the field.
	/// </summary>
	private void UpdatePanel() {
		plowQualityInfo.SetValue(farmField.PlowQuality);
		waterInfo.SetValue(farmField.Water);
		fertilizationInfo.SetValue(farmField.Fertilization);
		cropsInfo.SetValue(farmField.Crops);
		bugInfo.SetValue(farmField.Bugs);
	}
}
