using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using VR.Events;

/// <summary>
/// An object that can store a number of ObjectForPickup objects
/// and can store/unload them to/from the places defined in the 
/// ObjectSlot[] array
/// </summary>
public class ObjectCarrier : MonoBehaviour {
	/// <summary>
	/// Moved objects are parented here while loaded; Start falls back to this transform when it is
	/// unset.
	/// </summary>
	public Transform targetParent;								//Optional parent to use while loading objects
    public VR_SoundSet pickUpSound;								//Sound that is played when an object is picked up

	public float animationHeight = 5;							//The height of the loading animation in metres
	public float animationTime = 2;								//Animation speed		

	public ObjectSlot[] slots;									//The slots that can be used by the carrier
	/// <summary>
	/// Count of filled slots. Unload keeps the filled slots packed at indices 0..currentSlot-1, so
	/// it also serves as the next free index.
	/// </summary>
	private int currentSlot;									//Current position in the array of slots

	[HideInInspector]
	public ObjectEvent onLoadEvent;									// Event that is raised when a slot gets loaded
	[HideInInspector]
	public ObjectEvent onUnloadEvent;								// Event that is raised when a slot gets unloaded
	[HideInInspector]
	public UnityEngine.Events.UnityEvent onFullEvent;						// Event that is raised when all slots are loaded
	[HideInInspector]
	public UnityEngine.Events.UnityEvent onEmptyEvent;						// Event that is raised when all slots are unloaded

	/// <summary>
	/// What types of DynamicObject.DynamicObjectType can be stored in this carrier?
	/// </summary>
	public DynamicObject.DynamicObjectType[] acceptedTypes;

    private VR_GameSystem gs;
    /// <summary>
    /// Derived from currentSlot, so this relies on the packing kept by Unload(int).
    /// </summary>
    public int FreeSlots { get { return slots.Length - currentSlot; } }
    public int UsedSlots { get { return currentSlot; } }
    public int TotalSlots { get { return slots.Length; } }

    public void Start(){		
		currentSlot = 0;

        if (targetParent == null) {
            targetParent = transform;
        }
    }

    /// <summary>
    /// Does nothing when every slot is full. The object reaches its slot through AnimateLoadingIE,
    /// while the load events fire at once.
    /// </summary>
    public void Load(ObjectForPickup obj) {
        if (currentSlot < slots.Length) {
            obj.SetLoaded();
            var thisSlot = slots[currentSlot];
            thisSlot.obj = obj;
            thisSlot.lastParent = obj.transform.parent;
            obj.transform.parent = targetParent;

            StartCoroutine(AnimateLoadingIE(thisSlot));
            currentSlot++;
            onLoadEvent.SafeInvoke(new ObjectEventInfo(thisSlot, this, obj));
            if (currentSlot == slots.Length) {onFullEvent.SafeInvoke();}
        }
    }

    /// <summary>
    /// Places the object straight away without animation, but still plays the pick-up sound and
    /// raises the same events as Load.
    /// </summary>
    public void QuickLoad(ObjectForPickup obj) {
        if (currentSlot < slots.Length) {
            ObjectSlot thisSlot = null;
            for (int i = 0; i < slots.Length; i++) {
                if (slots[i].obj == null) {
                    thisSlot = slots[i];
                    break;
                }
            }

            obj.SetLoaded();
            thisSlot.obj = obj;
            thisSlot.lastParent = obj.transform.parent;
            obj.transform.parent = targetParent;
            currentSlot++;

            obj.gameObject.transform.localPosition = thisSlot.positionOffset;
            obj.gameObject.transform.localRotation = Quaternion.identity;
            VR_GameSystem.Inst.Audio.Play(pickUpSound, gameObject);

            onLoadEvent.SafeInvoke(new ObjectEventInfo(thisSlot, this, obj));
            if (currentSlot == slots.Length) {
                onFullEvent.SafeInvoke();
            }
        }
    }

	/// <summary>
	/// The object travels on an arc from where it was to the slot offset while its rotation eases
	/// to identity. If animationTime is zero or less, the loop is skipped and it snaps into place.
	/// </summary>
	IEnumerator AnimateLoadingIE (ObjectSlot slot) {
        var transformObj = slot.obj.gameObject;
		Vector3 originalPos = transformObj.transform.localPosition;
		Quaternion originalRot = transformObj.transform.localRotation;
		float time = 0, percent = 0;

		while (time < animationTime) {
			
			percent = time/animationTime;
			Vector3 newPos = Vector3.Lerp(originalPos, slot.positionOffset, percent);
			// 4*(p - p*p) is 0 at both ends and 1 at p = 0.5, so with animationHeight 5 the arc
			// peaks 5 above the straight path halfway through.
			newPos.y += animationHeight * ((-(percent*percent)*4) + percent*4);

			transformObj.transform.localPosition = newPos;
			transformObj.transform.localRotation = Quaternion.Lerp(originalRot, Quaternion.identity, percent);

			time+=Time.deltaTime;
			yield return new WaitForEndOfFrame();
			// The slot is looked up again after each frame; if the object is no longer in any
			// slot, the animation stops without placing it.
			slot = slots.FirstOrDefault(s => s.obj != null && s.obj.gameObject == transformObj);	//the slot may have been compacted or unloaded meanwhile
			if (slot == null) yield break;
		}
		
		transformObj.transform.localPosition = slot.positionOffset;
		transformObj.transform.localRotation = Quaternion.identity;
        VR_GameSystem.Inst.Audio.Play(pickUpSound, gameObject);
    }
	
	/// <summary>
	/// Unload all objects that match the type from the carrier
	/// </summary>
	/// <param name="type">The DynamicObject.DynamicObjectType of items to unload</param>
	public ObjectForPickup[] UnloadAll(DynamicObject.DynamicObjectType type) {
        List<ObjectForPickup> objs = new List<ObjectForPickup>();
        ObjectForPickup obj = Unload(type);

        while (obj != null) {
            objs.Add(obj);
            obj = Unload(type);
        }

        if(objs.Count == 0) {
            return null;
        }

        return objs.ToArray();
    }

    /// <summary>
    /// Each call to Unload() removes the last slot, so objs[i] receives the object that was in slot
    /// i. Returns an empty array when the carrier is empty.
    /// </summary>
    public ObjectForPickup[] UnloadAll() {
        ObjectForPickup[] objs = new ObjectForPickup[currentSlot];

        while (currentSlot > 0) {
            objs[currentSlot - 1] = Unload();
        }

        return objs;
    }

    /// <summary>
    /// Check if the carrier contains at least 1 item of type
    /// </summary>
    /// <param name="type">The type of object to look for</param>
    /// <returns>true if object is found</returns>
    public bool Contains(DynamicObject.DynamicObjectType type) {
        // Only the packed range is scanned. Every filled slot must have an object with an owner.
        for(int i = 0; i < currentSlot; i++) {
            if(slots[i].obj.owner.type == type) {
                return true;
            }
        }

        return false;
    }
    
    public int ItemAmount(DynamicObject.DynamicObjectType type) {
        int ret = 0;
        for(int i = 0; i < currentSlot; i++) {
            if(slots[i].obj.owner.type == type) {
                ret++;
            }
        }

        return ret;
    }

	/// <summary>
	/// Use the item on the specified slot
	/// </summary>
	/// <returns><c>true</c>, if unloading was successful, <c>false</c> otherwise.</returns>
	/// <param name="slotID">The ID of the slot.</param>
	public bool Use(int slotID) {
        // The object is unloaded before Use is called. Returns false when the slot is empty.
        ObjectForPickup obj = Unload(slotID);

        if(obj != null) {
            obj.Use();
            return true;
        }

        return false;
    }

	/// <summary>
	/// Use the item of specified type
	/// </summary>
	/// <returns><c>true</c>, if unloading was successful, <c>false</c> otherwise.</returns>
	/// <param name="type">The DynamicObjectType of the item</param>
	public bool Use(DynamicObject.DynamicObjectType type) {
        ObjectForPickup obj = Unload(type);

        if (obj != null) {
            obj.Use();
            return true;
        }

        return false;
    }

	/// <summary>
	/// An out-of-range slotID throws. Removing from the middle moves the last object into the gap
	/// and snaps it to that slot's offset, keeping the slots packed.
	/// </summary>
	private ObjectForPickup Unload (int slotID) {
		ObjectSlot thisSlot = slots[slotID];
        if (thisSlot.obj == null) return null;
        thisSlot.obj.SetUnloaded();
        thisSlot.obj.transform.parent = thisSlot.lastParent;

        var ret = thisSlot.obj;
        thisSlot.obj = null;

        if (slotID == currentSlot - 1) {
			currentSlot--;
		}
		else {
			slots[slotID].obj = slots[currentSlot-1].obj;
			slots[slotID].obj.transform.localPosition = slots[slotID].positionOffset;
			slots[slotID].lastParent = slots[currentSlot-1].lastParent;
			
			slots[currentSlot-1].obj = null;
			slots[currentSlot-1].lastParent = null;
			
			currentSlot--;
		}

        // The removed object is passed separately because thisSlot.obj may already hold the object
        // moved in from the last slot.
        onUnloadEvent.SafeInvoke(new ObjectEventInfo(thisSlot, this, ret));

        return ret;
    }

	/// <summary>
	/// Unload an item of selected type
	/// </summary>
	/// <param name="type">The type of item to unload.</param>
	public ObjectForPickup Unload(DynamicObject.DynamicObjectType type) {		
		// Picks the first match in slot order.
		for(int i = 0; i < slots.Length; i++) {
			if(slots[i].obj != null && slots[i].obj.owner.type == type) {
				return Unload(i);
			}
		}

        return null;
    }

	/// <summary>
	/// Unload the last added object
	/// </summary>
	public ObjectForPickup Unload() {
        if (currentSlot > 0) {
            return Unload(currentSlot - 1);
        }

        return null;
	}
	
}

[System.Serializable]
public class ObjectSlot {
    public Vector3 positionOffset;

    [HideInInspector]
    public ObjectForPickup obj;

    [HideInInspector]
    public Transform lastParent;
}
