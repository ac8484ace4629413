using UnityEngine;

using VR.Events;

/// <summary>
/// Represents an attachment object that works
/// along with AttachmentSlot object
/// </summary>
public class Attachment : MonoBehaviour {	
	public Rigidbody body;				//The rigidbody reference - the main rigidbody of the object connecting to the slot
	public Vector3 posOffset;			//Position offset when a slot is connected
	public Vector3 angleOffset;			//Angular offset when a slot is connected
	public Vehicle vehicle;				//The vehicle object instance the attachment belongs to (if any is assigned)
	[HideInInspector]
    public AttachmentSlot slot;         //Reference to the attachment slot that owns this object

	/// <summary>
	/// Passed as the joint's angular Y limit, in degrees.
	/// </summary>
	public float angleLimit = 60;		//The angular range in which the object is able to move around the AttachmentSlot

	public AttachmentEvent onAttachEvent;	//Event that is raised when this Attachment object is attached to any slot
	public AttachmentEvent onDetachEvent;	//Event that is raised when this Attachment object is detached form any slot

	/// <summary>
	/// This method should be called when the gameObject is disconnected from any AttachmentSlot object
	/// </summary>
	public void OnDetach(AttachmentSlot slot) {
        // Without a slot the body is kinematic; it is made dynamic again on attach so the joint
        // can move it.
        body.isKinematic = true;
        onDetachEvent.SafeInvoke(new AttachmentEventInfo(this, slot));
    }

	/// <summary>
	/// This method should be called when the gameObject is connected to any AttachmentSlot object
	/// </summary>
	public void OnAttach(AttachmentSlot slot) {
        body.isKinematic = false;
        onAttachEvent.SafeInvoke(new AttachmentEventInfo(this, slot));
    }
}

public class AttachmentEventInfo {
    public Attachment attachment;
    public AttachmentSlot slot;

    public AttachmentEventInfo(Attachment attachmentObj, AttachmentSlot slotObj) {
        attachment = attachmentObj;
        slot = slotObj;
    }

    /// <summary>
    /// VT_NONE covers both a missing attachment and an attachment with no vehicle.
    /// </summary>
    public Vehicle.VehicleType GetVehicleType() {
        if (attachment != null) {
            if (attachment.vehicle == null) {
                return Vehicle.VehicleType.VT_NONE;
            }

            return attachment.vehicle.type;
        }

        return Vehicle.VehicleType.VT_NONE;
    }

    public Vehicle GetVehicle() {
        if (attachment != null) {
            return attachment.vehicle;
        }

        return null;
    }
}
