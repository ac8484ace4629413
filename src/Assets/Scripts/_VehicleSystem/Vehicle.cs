using UnityEngine;
using VR.Events;

/// <summary>
/// A vehicle of the game: a tractor, a trailer or a tool, and the parts it has.
/// </summary>
public class Vehicle : MonoBehaviour {

    public enum VehicleType {
        VT_NONE,
        VT_TRACTOR,
        VT_COMBINE_HAVERSTER,
        VT_BOX_TRAILER,
        VT_ANIMAL_TRAILER
    }

    public VehicleType type;
    public AttachmentSlot attachmentSlot;                 //The hook of a vehicle that tows (if any)
    public ObjectCarrier objectCarrier;                   //The carrier of a trailer (if any)
    public VehicleGoodsUser goodsUser;                    //The goods user of a tool (if any)
    public FarmFieldWorker farmFieldWorker;               //The field work of a tool or a tractor (if any)
    public VehicleMovement vehicleMovement;               //The movement of a vehicle that drives

    [HideInInspector]
    public VehicleEvent OnVehicleDespawn;                 //Event that is raised when the vehicle is hidden to the garage

    /// <summary>
    /// Hides the vehicle to the garage: detaches it if towed and removes it.
    /// </summary>
    public void HideToGarage() {
        Attachment attachment = GetComponent<Attachment>();
        if (attachment != null && attachment.slot != null) {
            attachment.slot.Detach();
        }

        OnVehicleDespawn.SafeInvoke(this);
        Destroy(gameObject);
    }
}
