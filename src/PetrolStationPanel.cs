/*
 * Quotes and sells a full tank. The missing fuel is truncated to whole units and priced per unit.
 * If the player can afford it, fuel is set to the maximum and the cost is deducted from cash.
 */
using UnityEngine;
using UnityEngine.UI;


public class PetrolStationPanel : MonoBehaviour {

	public int refuelCostPerUnit = 10;
    public Button refuelButton;
	public Text costText;
	public AudioClip refuelSound;
    public AudioClip notEnoughCashSound;
    public GameObject languageSystem;

	VR_GameSystem gs;

	void OnEnable () {

		if (gs == null)
			gs = VR_GameSystem.Inst;

		// The cast truncates: max 100 and fuel 37.6 gives 62 units, which costs 620$ at 10 per
		// unit.
		int fuelToMax = (int)(gs.stats.MaxFuel - gs.stats.Fuel);
		costText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]+" " + refuelCostPerUnit * fuelToMax +"$";
		refuelButton.onClick.AddListener (Refuel);

	}

	void OnDisable () {
		refuelButton.onClick.RemoveListener (Refuel);
	}

	public void Refuel () {

		int fuelToMax = (int)(gs.stats.MaxFuel - gs.stats.Fuel);

		int fullCost = fuelToMax * refuelCostPerUnit;

		if (gs.stats.Cash >= fullCost && fuelToMax > 0) {

			gs.stats.Fuel = gs.stats.MaxFuel;
			gs.stats.Cash -= fullCost;
			gs.Audio.Play(refuelSound);

			costText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]+" 0$";

		} else {
            gs.Audio.Play(notEnoughCashSound);
		}
	}
}
