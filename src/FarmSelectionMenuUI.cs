/*
 * Drives the farm selection menu. Start reads the farm count, next and previous step a clamped
 * index, and each step refreshes the name, the visible farm animation and which of the two buttons
 * shows. Play shows an interstitial ad, hands the index to the farm window and fires OnPlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FarmSelectionMenuUI: MonoBehaviour {

	public GameObject klawiszPlayFarm;//obj zeby zmieniac tekst
	public GameObject klawiszNiedostepne;//obj zeby zmieniac tekst
	public GameObject background;

	private int currentFarm;
	private int farmsAmount;

	[SerializeField]
	private FarmWindow farmWindow;

	private MissionFarm farm;
	[SerializeField]
	private Animator[] farmAnimators;

    [SerializeField]
    private Text farmNameText;

	[SerializeField]
	private UnityEvent OnPlay;

	private bool initialized;
    public GameObject languageSystem;

	private void Start() {
		farmsAmount = VR_GameSystem.Inst.missions.FarmsAmount;

		if(farmsAmount == 0) {
			Debug.LogWarning("[FarmSelectionMenuUI] : farms amount is 0, while at least 1 is required for the script to work! Disabling script.");
			this.enabled = false;
		}

		if(farmAnimators.Length != farmsAmount) {
			Debug.LogWarning("[FarmSelectionMenuUI] : amount of farmAnimators is not equal to farmsAmount! Disabling script.");
			this.enabled = false;
		}

		if(farmWindow == null) {
			Debug.LogWarning("[FarmSelectionMenuUI] : Missing assignment for the FarmWindow object in the inspector! Disabling script.");
			this.enabled = false;
		}

		initialized = true;

		UpdateFarmUIInformation();
	}

	void OnEnable() {
		background.SetActive(true);
		// Start runs after the first OnEnable, so this flag keeps the refresh from running before
		// the farm count has been read.
		if (initialized) {
			UpdateFarmUIInformation();
		}
	}

	public void Play() {
		AdinCube.Interstitial.Show();
		farmWindow.SetFarm(currentFarm);
		OnPlay.SafeInvoke();
    }

	public void NextFarm() {
		currentFarm++;

		// The index is clamped rather than wrapped: with 3 farms, stepping past index 2 stays at
		// 2.
		if(currentFarm >= farmsAmount) {
			currentFarm = farmsAmount - 1;
		}

		UpdateFarmUIInformation();
	}

	public void PreviousFarm() {
		currentFarm--;

		if (currentFarm < 0) {
			currentFarm = 0;
		}

		UpdateFarmUIInformation();
	}

	private void UpdateFarmUIInformation() {
		farm = VR_GameSystem.Inst.missions.GetFarm(currentFarm);

        // The name is looked up in the language grid by the language code and by the farm index
        // plus 25, so farm 0 reads entry 25 for that language.
        farmNameText.text = languageSystem.GetComponent<CSVReader>().grid[
            languageSystem.GetComponent<Language>().languageCode, currentFarm + 25];

        foreach (Animator animator in farmAnimators) {
			animator.SetBool("visible", false);
		}

		// Every animator is hidden first, so only the selected farm's animator ends with visible
		// set to true.
		farmAnimators[currentFarm].SetBool("visible", true);

		if (!farm.available) {
			klawiszPlayFarm.SetActive(false);
			klawiszNiedostepne.SetActive(true);
			return;
		}

		if (farm.available) {
			klawiszPlayFarm.SetActive(true);
			klawiszNiedostepne.SetActive(false);
		}
    }
}
