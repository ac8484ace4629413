/*
 * On enable, the panel reads the player's current attachment, shows the cargo usage of the
 * attached vehicle's carrier and enables the store button only when that carrier holds something.
 * While a vehicle with a carrier is attached, it listens to the shed's store and remove events to
 * refresh itself. OnDisable removes those listeners and forgets the vehicle, so the next enable
 * resolves the vehicle again.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShedPanel : MonoBehaviour {

    public Button storeButton;
    public Text vehicleContentsText;
    public Button vehicleSwapButton;
    public Text swapText;

    ShedStorage shed;
    Vehicle vehicle;
    public GameObject languageSystem;

    void OnEnable()
    {


        if (shed == null)
        {
            shed = VR_GameSystem.Inst.GC.shed;
            if (shed == null)
                Debug.LogError("[ShedPanel] Missing shed object added to the GameContents!");
        }

        ConfigurePanel();

        // The vehicle stays null when nothing is attached or the attachment has no carrier.
        // Returning here keeps UpdatePanel, which dereferences the vehicle, from running.
        if (vehicle == null)
            return;


       shed.OnObjectStore.AddListener(UpdatePanel);
       shed.OnObjectRemove.AddListener(UpdatePanel);

        UpdatePanel(null);
    }

    void OnDisable()
    {
        storeButton.interactable = false;

        // This mirrors OnEnable, because listeners were only added when a vehicle was found.
        if (vehicle == null)
            return;


		shed.OnObjectStore.RemoveListener(UpdatePanel);
		shed.OnObjectRemove.RemoveListener(UpdatePanel);

       vehicle = null;
    }

    void UpdateVehicleContentsText()
    {
        vehicleContentsText.text = "Cargo: " + vehicle.objectCarrier.UsedSlots + " / " + vehicle.objectCarrier.TotalSlots;
    }

    void UpdatePanel(DynamicObject dobj) {


        UpdateVehicleContentsText();

        if (vehicle.objectCarrier.UsedSlots > 0)
            storeButton.interactable = true;
        else storeButton.interactable = false;

    }

    void ConfigurePanel()
    {
        storeButton.interactable = false;

       vehicleContentsText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69];

        if (VR_GameSystem.Inst.Player.attachmentSlot != null)
        {
            Attachment attachment = VR_GameSystem.Inst.Player.attachmentSlot.Attached;

            if (attachment == null)
            {
                swapText.text = string.Empty;
            	vehicleSwapButton.interactable = true;
                return;
            }

            swapText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 73];
            vehicleSwapButton.interactable = false;

            if (attachment.vehicle.objectCarrier == null)
                return;

            vehicle = attachment.vehicle;

           
        }	
    }

    /// <summary>
    /// The store button is disabled at once because the shed's StoreAll unloads the carrier's
    /// items.
    /// </summary>
    public void StoreAll() {
        shed.StoreAll();
        storeButton.interactable = false;

        UpdateVehicleContentsText();
    }
}
