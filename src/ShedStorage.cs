using UnityEngine;
using VR.Events;

/// <summary>
/// The shed: ShedSlots for item types, with storing and lookup helpers.
/// </summary>
public class ShedStorage : MonoBehaviour {

    public ShedSlot[] slots;

    public DynamicObjectEvent OnObjectStore;
    public DynamicObjectEvent OnObjectRemove;
    public GameObject languageSystem;

    public void Start() {

        // Slots are set up two seconds after Start. Until then slot names are not localized and
        // slot events are not forwarded.
        Invoke("Inicjalizuj", 2f);
    }


    public void Inicjalizuj() {
        if (slots.Length == 0)
            Debug.LogWarning("[ShedStorage] There are no slots added! Unexpected errors might occur.");

        for (int i = 0; i < slots.Length; i++) {
            slots[i].Initialize();

            // Forwards each slot's add and remove events through the shed's own events.
            slots[i].OnObjectAdd.AddListener(StoreEvent);
            slots[i].OnObjectRemove.AddListener(RemoveEvent);
        }
    }

    void StoreEvent(DynamicObject dobj) {
        if (OnObjectStore != null)
            OnObjectStore.Invoke(dobj);
    }

    void RemoveEvent(DynamicObject dobj) {
        if (OnObjectRemove != null)
            OnObjectRemove.Invoke(dobj);
    }

    /// <summary>
    /// Store the specified dynamic objects in shed storage benath their types.
    /// Checks all the slots.
    /// </summary>
    /// <param name="dobj">Dynamic objects.</param>
    public void Store(DynamicObject[] dobj) {
        
        foreach (DynamicObject item in dobj) {
            Store(item);
        }
      
    }

    /// <summary>
    /// Store the specified dynamic object in shed storage benath its type.
    /// Checks all the slots.
    /// </summary>
    /// <param name="dobj">Dynamic object</param>
    public void Store(DynamicObject dobj) {
    
		foreach (ShedSlot slot in slots) {

            // A type whose slot is full leaves the object in the world. Destroy takes effect at
            // the end of the frame, so dobj can still be passed to listeners.
            if (slot.IsType(dobj.type) && slot.Amount < slot.max) {
                slot.Add(dobj);
                Destroy(dobj.gameObject);
                if (OnObjectStore != null)
                    OnObjectStore.Invoke(dobj);
            }
        }
    }

    /// <summary>
    /// Gets the item slot.
    /// </summary>
    /// <returns>The appropriate ShedSlot or null if there's no ShedSlot for a given object type.</returns>
    /// <param name="type">Type.</param>
    public ShedSlot GetItemSlot (DynamicObject.DynamicObjectType type) {

		// The first slot of the type wins.
		foreach (ShedSlot slot in slots) {
			
			if (slot.IsType (type)) {
				return slot;
			}
		}

		return null;

	}

	/// <summary>
	/// Gets the amount of an item with a given type
	/// </summary>
	/// <returns>Amount</returns>
	/// <param name="type">Type.</param>
	public int GetItemAmount (DynamicObject.DynamicObjectType type) {
		ShedSlot slot = GetItemSlot (type);

		if (slot == null)
			return 0;

		return slot.Amount;
	}

    /// <summary>
    /// Gets the item prefab.
    /// </summary>
    /// <returns>Item prefab</returns>
    /// <param name="type">The item's type.</param>
    public DynamicObject GetItemPrefab (DynamicObject.DynamicObjectType type) {
        foreach (ShedSlot slot in slots)
        {

            if (slot.IsType(type))
            {
                return slot.objectPrefab;
            }
        }

        return null;
    }

    public Sprite GetItemIcon (DynamicObject.DynamicObjectType type) {
        foreach (ShedSlot slot in slots)
        {

            if (slot.IsType(type))
            {
                return slot.objectPrefab.itemSprite;
            }
        }

        return null;
    }


	public void StoreAll () {

		// Needs a vehicle attached to the player.
		Vehicle playerVehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached.vehicle;

		ObjectCarrier carrier = playerVehicle.objectCarrier;

		if (carrier == null)
			return;

		// Everything is unloaded. Items without a DynamicObject, or without a slot that has room,
		// stay in the world.
		ObjectForPickup[] unloaded = carrier.UnloadAll ();

		foreach (ObjectForPickup p in unloaded) {
			DynamicObject dobj = p.GetComponent<DynamicObject> ();
			if(dobj != null)
			Store (dobj);
		}

	}

	/// <summary>
	/// DEBUG METHOD. Adds each item by the amount of 1 to the shed.
	/// </summary>
	public void AddEveryItem () {
		// Uses DebugAdd, so max is not checked and no change events fire.
		foreach (ShedSlot slot in slots) {
			slot.DebugAdd();
		}
	}

}
