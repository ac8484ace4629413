/*
 * When enabled, the panel prices the wheat seeds in the player's vehicle carrier and wires its
 * button to Mill. Mill unloads and destroys the seeds, loads one flour item per seed back into the
 * same carrier and deducts the cost from the player's cash. With no carrier, no seeds or too
 * little cash it only plays the refusal sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MillPanel : MonoBehaviour {

    public int millCostPerUnit = 10;
    public Button millButton;
    public Text costText;
    public AudioClip millSound;
    public AudioClip notEnoughCashSound;
    public GameObject languageSystem;

	VR_GameSystem gs;

    void OnEnable()
    {

		if (gs == null)
			gs = VR_GameSystem.Inst;

        ObjectCarrier carrier = GameOperator.GetObjectCarrier();

        if (carrier != null) {

			int seeds = carrier.ItemAmount (DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
			// The label shows localized text followed by seeds times the unit cost, so 4 seeds at
			// 10 gives 40$.
			if(seeds > 0)
		       costText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107]+" " + millCostPerUnit * seeds +"$";
			else
			   costText.text = "-";
        }
			
        // The listener is added on every enable and removed in OnDisable, so repeated open and
        // close cycles don't stack Mill handlers.
        millButton.onClick.AddListener(Mill);
    }

    void OnDisable()
    {
        millButton.onClick.RemoveListener(Mill);
    }

    public void Mill()
    {

        ObjectCarrier goalCarrier = GameOperator.GetObjectCarrier();

        if (goalCarrier == null) {
            gs.Audio.Play(notEnoughCashSound);
            return;
        }

        int seeds = goalCarrier.ItemAmount(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);

        int fullCost = seeds * millCostPerUnit;

        // Requiring seeds > 0 stops a zero-cost run that would otherwise pass the cash check.
        if (gs.stats.Cash >= fullCost && seeds > 0)
        {
			ObjectForPickup[] unloaded = goalCarrier.UnloadAll (DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS);
			foreach (ObjectForPickup o in unloaded)
				Destroy (o.gameObject);

			DynamicObject objectPrefab = gs.GC.shed.GetItemPrefab (DynamicObject.DynamicObjectType.DOT_FLOUR);
			
			// The seed count read before unloading sets how much flour is made, one flour item for
			// each seed.
			for (int i = 0; i < seeds; i++) {
				DynamicObject spawnedObject = Instantiate (objectPrefab);
				goalCarrier.QuickLoad (spawnedObject.ofp);
			}
				
			gs.stats.Cash -= fullCost;
			gs.Audio.Play(millSound);

            costText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 107] + " 0$";
        }
        else
        {
            gs.Audio.Play(notEnoughCashSound);
        }
    }
}
