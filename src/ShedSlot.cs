/*
 * Tracks a per-type stock count capped at max and hands single items out of it. Remove first tries
 * to spawn an instance into the attached vehicle's object carrier and falls back to the vehicle's
 * goods user only when that fails. Unlimited slots hand out items without changing the count.
 * Limited slots decrement Amount, which fires OnAmountChange, and raise OnObjectRemove only on the
 * carrier path.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A support class for Shed which represents a single carriable item type (eg. Wheat) and a number of those in a collection (a shed). 
/// It establishes interactions between VehicleGoodsUser and ObjectCarrier depending on the type of the carried item.
/// </summary>
[System.Serializable]
public class ShedSlot {

    public string name;
    public DynamicObject objectPrefab;

    [SerializeField]
    int amount;

    /// <summary>
    /// Sets the amount.
    /// </summary>
    /// <value>new amount.</value>
    public int Amount { 
        get { return amount;} 
        // The setter raises OnAmountChange only on a real change, so assigning the current value
        // is silent.
        set{ if(amount != value) {   amount = value; OnAmountChange.SafeInvoke(); } }
    }
    public int max;
    public string unit;

    [HideInInspector]
    public VR.Events.DynamicObjectEvent OnObjectAdd;
    [HideInInspector]
    public VR.Events.DynamicObjectEvent OnObjectRemove;
    [HideInInspector]
    public UnityEvent OnAmountChange;

    public bool isUnlimited;

    public GameObject languageSystem;
    public int indexPrzedmiotu;

    /// <summary>
    /// Initialize the slot - gets a localized name from the language system
    /// </summary>
    public void Initialize() {
        // The localized name is read at text index 55 plus indexPrzedmiotu, so indexPrzedmiotu 2
        // reads entry 57.
        name = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 55+indexPrzedmiotu];

        if (objectPrefab.ofp == null)
            Debug.LogError("[ShedSlot] : objectPrefab has to have ObjectForPickup script attached and added to DynamicObject component!");
    }

    /// <summary>
    /// Increment the amount of the slot in a safe way (respects the max capacity)
    /// </summary>
    /// <param name="dobj">The added object</param>

    public void Add(DynamicObject dobj)
    {

        // At capacity the item is neither counted nor reported, so with max 5 and amount 5 this
        // call does nothing.
        if(amount < max)
        {
            Amount = amount + 1;
            if (OnObjectAdd != null)
                OnObjectAdd.Invoke(dobj);
        }
    }

      public void DebugAdd()
    {

        // Writes the field directly, so max is not enforced and OnAmountChange does not fire.
        amount++;
    }

    void Withdraw() {

    }

    bool LoadToObjectCarrier() {

        // Unlimited slots spawn without touching amount, so their stock is never used up.
        if (isUnlimited)
        {

            ObjectCarrier goalCarrier = GameOperator.GetObjectCarrier ();

            if (goalCarrier == null)
                 return false;

            // Carrier capacity and accepted type are both checked before spawning, so a refusal
            // creates no instance.
            if (goalCarrier.FreeSlots == 0)
                return false;

            if (!GameOperator.CanPlayerLoadItem (objectPrefab))
                return false;
            
            Debug.Log ("czy mozna ladowac = " + GameOperator.CanPlayerLoadItem (objectPrefab));
                DynamicObject spawnedObject = UnityEngine.Object.Instantiate (objectPrefab);
                goalCarrier.QuickLoad (spawnedObject.ofp);

            return true;
        }
        else
        {

             if (amount > 0) {
                ObjectCarrier goalCarrier = GameOperator.GetObjectCarrier ();

                if (goalCarrier == null)
                   return false;

                if (goalCarrier.FreeSlots == 0)
                    return false;

                if (!GameOperator.CanPlayerLoadItem (objectPrefab))
                    return false;

               Debug.Log ("czy mozna ladowac = " + GameOperator.CanPlayerLoadItem (objectPrefab));

                DynamicObject spawnedObject = UnityEngine.Object.Instantiate (objectPrefab);

                goalCarrier.QuickLoad (spawnedObject.ofp);
                // The decrement goes through Amount so OnAmountChange fires, and OnObjectRemove
                // then receives the newly spawned instance.
                Amount = amount - 1;
                if (OnObjectRemove != null)
                    OnObjectRemove.Invoke (spawnedObject);
                return true;
            }
            	return false;

        }
		} 

    /// <summary>
    /// The goods user receives only the item type, and no instance is spawned on this path.
    /// </summary>
    bool LoadToVehicleGoodsUser() {
        
        if (isUnlimited) {
            VehicleGoodsUser goalUser = GameOperator.GetGoodsUser();

            if (goalUser == null)
                return false;
            
            if (!goalUser.DoesSupport (objectPrefab.type))
                return false;

            goalUser.Load(objectPrefab.type);

            return true;
        }
        else
        {
             if (amount > 0) {
                VehicleGoodsUser goalUser = GameOperator.GetGoodsUser();

                if (goalUser == null)
                    return false;

                if (!goalUser.DoesSupport (objectPrefab.type))
                    return false;

                goalUser.Load(objectPrefab.type);
                Amount = amount - 1;
                return true;
            }

            return false;

        }

    }

    /// <summary>
    /// A false from the carrier path, such as a full carrier or an unaccepted type, sends the item
    /// to the goods user instead. An empty limited slot fails on both paths.
    /// </summary>
    public void Remove() {
        if (LoadToObjectCarrier())
            return;

        else LoadToVehicleGoodsUser();
    }

    public bool IsType (DynamicObject.DynamicObjectType objectType) {

        return objectPrefab.type == objectType;
    }

}
