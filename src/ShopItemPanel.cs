/*
 * Drives one buy/sell row for a single object type in the shop. ShopPanel sets owner and calls
 * Init and Refresh. Refresh shows or hides the buttons according to the attached trailer's type,
 * its free slots, its contents and the player's cash. Purchase and Sell move one object between
 * the trailer and the player's cash, then refresh every row through the owner.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VR.Events;

public class ShopItemPanel : MonoBehaviour
{
    public Button purchaseButton;
    public Button sellButton;
    public Text purchaseCostText;
    public Text sellCostText;
    public int purchaseCostPerUnit = 10;
    public int sellCostPerUnit = 5;
    public AudioClip purchaseSound;
    public AudioClip sellSound;
    public AudioClip notEnoughCashSound;
    public DynamicObject.DynamicObjectType objectType;
    public DynamicObject objectPrefab;

    [HideInInspector]
    public ShopPanel owner;
    public Text trailerText;

    private void Start()
    {
        purchaseCostText.text = purchaseCostPerUnit.ToString() + "$";
        sellCostText.text = sellCostPerUnit.ToString() + "$";
    }

    public void Init()
    {
        purchaseButton.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// With no attachment both buttons hide. Box trailers may buy any type except cows, and animal
    /// trailers may buy cows. Either trailer type may sell only a type it already holds.
    /// </summary>
    public void Refresh()
    {
        if (owner.gs.Player.attachmentSlot.Attached == null)
        {
            purchaseButton.gameObject.SetActive(false);
            sellButton.gameObject.SetActive(false);
            return;
        }

        if (owner.vehicle.type.Equals(Vehicle.VehicleType.VT_BOX_TRAILER))
        {
            if (owner.vehicle.objectCarrier.FreeSlots == 0)
                purchaseButton.gameObject.SetActive(false);
            else if(objectType == DynamicObject.DynamicObjectType.DOT_ADULT_COW|| objectType == DynamicObject.DynamicObjectType.DOT_COW) 
                purchaseButton.gameObject.SetActive(false);
            else
                purchaseButton.gameObject.SetActive(true);

            if (owner.vehicle.objectCarrier.Contains(objectType))
                sellButton.gameObject.SetActive(true);
            else
                sellButton.gameObject.SetActive(false);
        }
        else if(owner.vehicle.type.Equals(Vehicle.VehicleType.VT_ANIMAL_TRAILER))
        {
            if (owner.vehicle.objectCarrier.FreeSlots == 0)
                purchaseButton.gameObject.SetActive(false);
            else if (objectType == DynamicObject.DynamicObjectType.DOT_ADULT_COW|| objectType == DynamicObject.DynamicObjectType.DOT_COW)
                purchaseButton.gameObject.SetActive(true);

            if (owner.vehicle.objectCarrier.Contains(objectType))
                sellButton.gameObject.SetActive(true);
            else
                sellButton.gameObject.SetActive(false);
        }
        else
        {
            purchaseButton.gameObject.SetActive(false);
            sellButton.gameObject.SetActive(false);
        }

        // Runs last, so lack of cash hides the purchase button whatever the trailer rules decided.
        if(owner.gs.stats.Cash < purchaseCostPerUnit)
            purchaseButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads a new prefab instance into the trailer, raises the purchase event and deducts the
    /// cost. The cargo label treats capacity as 8, so 3 free slots shows "Cargo: 5/8".
    /// </summary>
    public void Purchase()
    {
        ObjectCarrier oc = owner.vehicle.objectCarrier;
        DynamicObject obj = Instantiate(objectPrefab);
        oc.QuickLoad(obj.ofp);
        owner.gs.Events.OnObjectPurchase.SafeInvoke(obj);
        owner.gs.stats.Cash -= purchaseCostPerUnit;

        owner.Refresh();
        trailerText.text = "Cargo: " + (8 - owner.vehicle.objectCarrier.FreeSlots) + "/8";
    }

    /// <summary>
    /// Unloads one object of this type and raises the sell event before destroying it, so listeners
    /// still get a live object; then adds the sell price.
    /// </summary>
    public void Sell()
    {
        ObjectCarrier oc = owner.vehicle.objectCarrier;
        DynamicObject obj = oc.Unload(this.objectType).owner;
        owner.gs.Events.OnObjectSell.SafeInvoke(obj);
        Destroy(obj.gameObject);
        owner.gs.stats.Cash += sellCostPerUnit;
        owner.Refresh();
        trailerText.text = "Cargo: " + (8 - owner.vehicle.objectCarrier.FreeSlots) + "/8";
    }
}
