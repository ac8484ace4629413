/*
 * Shows a cattle panel while the player is inside a cattle area, opened and closed by the game
 * system's enter and leave events. On enable it subscribes, and if the player already stands in an
 * area it zeroes the bars and opens the panel at once. While the panel is open it polls the area
 * every updateTimer seconds and refreshes the count text whenever cattle are placed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CattleAreaGUI : MonoBehaviour {

    [HideInInspector]
    public CattleArea cattleArea;

    [Tooltip("A gameobject that should be enabled when player is in the CattleArea bounds.")]
    [SerializeField]
	private GameObject CattleAreaPanelUI;
	public Text amountText;

	public PanelItemInfo waterInfo;
	public PanelItemInfo foodInfo;
	public PanelItemInfo milkInfo;

	[Tooltip("Update occurs after this number of seconds.")]
	[SerializeField]
	private float updateTimer;
	private int currentUpdateTicks;

	private VR_GameSystem gs;

	private void OnEnable() {
		if (gs == null) {
			gs = VR_GameSystem.Inst;
		}
        gs.Events.OnPlayerEnterCattleArea.AddListener(EnableUI);
        gs.Events.OnPlayerLeaveCattleArea.AddListener(DisableUI);
        CattleArea area = gs.GC.cattleContents.GetCattleAreaContainingPlayer();
        if(area == null) {
            return;
        }
        ResetPanel();
        EnableUI(area);
    }

	private void OnDisable() {
		if (gs != null) {
			gs.Events.OnPlayerEnterCattleArea.RemoveListener(EnableUI);
			gs.Events.OnPlayerLeaveCattleArea.RemoveListener(DisableUI);
		}
		DisableUI(null);
    }

    /// <summary>
    /// The active check means a second enter event while the panel is open keeps the first area.
    /// cattleArea must be set before the count text and the cattle listener use it.
    /// </summary>
    private void EnableUI(CattleArea area) {
        if (!CattleAreaPanelUI.gameObject.activeSelf) {
            cattleArea = area;
            CattleAreaPanelUI.gameObject.SetActive(true);
            InvokeRepeating("UpdatePanel", 0f, updateTimer);
			UpdateCattleAmountText();
			cattleArea.OnCattlePlace.AddListener(OnCattlePlace);
		}
    }

    /// <summary>
    /// The argument is ignored and the stored area is the one unsubscribed, which is why OnDisable
    /// can pass null.
    /// </summary>
    private void DisableUI(CattleArea area) {
        if (CattleAreaPanelUI.gameObject.activeSelf) {
            cattleArea.OnCattlePlace.RemoveListener(OnCattlePlace);
            cattleArea = null;
            CattleAreaPanelUI.gameObject.SetActive(false);
            CancelInvoke();
        }
    }

    private void UpdateCattleAmountText() {
        amountText.text = cattleArea.CattleAmount + "/" + cattleArea.CattleAmountLimit;
    }

    private void OnCattlePlace(GameCattle cattle) {
        UpdateCattleAmountText();
    }

    private void ResetPanel() {
		waterInfo.SetValue(0);
		foodInfo.SetValue(0);
		milkInfo.SetValue(0);
	}

    private void UpdatePanel() {
        if (cattleArea == null) {
            Debug.LogError("[CattleAreaGUI] CattleArea is null when it shouldnt!", this);
            return;
        }

        // With no cattle the bars keep their previous values, which are the zeros from ResetPanel
        // when the panel opened on enable.
        if (cattleArea.CattleAmount > 0) {
			waterInfo.SetValue(cattleArea.areaWater);
			foodInfo.SetValue(cattleArea.areaFood);
			milkInfo.SetValue(cattleArea.areaMilk);
		}
        
    }
}
