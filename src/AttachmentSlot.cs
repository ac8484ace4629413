using UnityEngine;

using VR.Events;

public class AttachmentSlot : MonoBehaviour {
    public Rigidbody hookOwnerRigidbody;				//The rigidbody that owns this instance of the hookSlot script
	public ConfigurableJoint hookJointPrefab;			//The configurable joint component which will connect the hook to anything
	public Vector3 angleOffset;							//An optional offset of the angular axis which will be passed to the object "attached" to this hook

	private ConfigurableJoint hookJoint;				//The instantiated configurable joint
	private Attachment attachment;					//Reference to the instance of the object attached to this hook
	/// <summary>
	/// Candidate set by the trigger or by Attach(obj); it becomes the attachment only in Attach().
	/// </summary>
	private Attachment attachTarget;					//While we're in the grip, attach target is that attachment object
    public Attachment Attached { get { return attachment; } private set { attachment = value; } }

    public AudioClip connectSound;						//Optional audio clip for connecting the hook to something
    public AudioClip disconnectSound;                   //Optional audio clip for disconnecting the hook

    private bool attached;

    public AttachmentEvent onAttachEvent;               //Event that is raised when anything is attached to this attachment slot
    public AttachmentEvent onDetachEvent;               //Event that is raised when anything is detached from this attachment slot
    public Vehicle vehicle;                             //The Vehicle script that the AttachmentSlot can belong to
    private VR_GameSystem gs;

    public void Start() {		
		if(hookJointPrefab == null) {
			Debug.LogError("[VehicleHook]: There's no hookJointPrefab set up! It is required for the script to work.");
		}

        // Empty sounds are replaced with the audio system's NullClip so Play never receives null.
        if (connectSound == null) {
            connectSound = VR_GameSystem.Inst.Audio.NullClip;
        }

        if (disconnectSound == null) {
            disconnectSound = VR_GameSystem.Inst.Audio.NullClip;
        }
    }

    public void Detach() {
        Destroy(hookJoint);
        VR_GameSystem.Inst.Audio.Play(disconnectSound, gameObject);
        attached = false;
        OnDetach();
    }

    public void Attach(Attachment obj){
        attachTarget = obj;
        Attach();
    }

	/// <summary>
	/// Does nothing without a target or when that target is already attached. Any other attachment
	/// is detached first, so only one joint exists at a time.
	/// </summary>
	public void Attach() {
        if (attachTarget == null) {
            return;
        }

        if (attachment == attachTarget) {
            return;
        }

        if (attachment != null) {
            Detach();
        }
        
        attachment = attachTarget;

        // The joint lives on the owner body. Its anchor is this transform's local position, which
        // matches the owner's local space when the slot is its direct child.
        hookJoint = hookOwnerRigidbody.gameObject.AddComponent<ConfigurableJoint>();
		hookJoint.autoConfigureConnectedAnchor = false;
		hookJoint.anchor = transform.localPosition;

		// The body is briefly moved into the aligned pose so the joint records it as its rest pose
		// when connectedBody is set. It is then restored, so the joint pulls it in rather than
		// teleporting it.
		Quaternion originalRotation = attachment.body.transform.rotation;
		Vector3 originalPosition = attachment.body.transform.position;
		
		hookJoint.xMotion = ConfigurableJointMotion.Locked;
		hookJoint.yMotion = ConfigurableJointMotion.Locked;
		hookJoint.zMotion = ConfigurableJointMotion.Locked;
		
		hookJoint.angularYMotion = ConfigurableJointMotion.Limited;
        SoftJointLimit sjl = hookJoint.angularYLimit;
        sjl.limit = attachment.angleLimit;
        hookJoint.angularYLimit = sjl;

        attachment.body.transform.eulerAngles = hookJoint.transform.rotation.eulerAngles + angleOffset + attachment.angleOffset;
		// Places the body so the attachment's local point lands on the joint position.
		attachment.body.transform.position = hookJoint.transform.position - attachment.body.transform.rotation * attachment.transform.localPosition;
		hookJoint.connectedAnchor = attachment.posOffset;
		
		hookJoint.connectedBody = attachment.body;

        VR_GameSystem.Inst.Audio.Play(connectSound, hookJoint.gameObject);
        attached = true;

		attachment.body.transform.rotation = originalRotation;
		attachment.body.transform.position = originalPosition;

        OnAttach();        
	}
    
    /// <summary>
    /// The slot is set before Attachment.OnAttach so its handlers can read it.
    /// </summary>
    private void OnAttach() {        
        attachment.slot = this;
        attachment.OnAttach(this);
        onAttachEvent.SafeInvoke(new AttachmentEventInfo(attachment, this));        
    }

    /// <summary>
    /// The event is raised before the reference is cleared so listeners still see the attachment.
    /// </summary>
    private void OnDetach() {
        onDetachEvent.SafeInvoke(new AttachmentEventInfo(attachment, this));
        attachment.OnDetach(this);
        attachment.slot = null;
        attachment = null;
    }
		
	void FixedUpdate () {
		if(attachment != null) {
			// Keeps the attached body from sleeping so the joint keeps acting on it.
			attachment.body.WakeUp();
		}
	}

    /// <summary>
    /// Only colliders tagged as trailers that carry an Attachment become targets; the panel is
    /// given this slot and the target.
    /// </summary>
    public void OnTriggerEnter(Collider col) {
        if (GameObjectTags.VehicleTrailer.Equals(col.tag)) {
            attachTarget = col.GetComponent<Attachment>();

            if (attachTarget != null) {
                VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.slot = this;
                VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.target = attachTarget;
                VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.Show();                
            }            
        }
    }

    public void OnTriggerExit(Collider col) {
        if (GameObjectTags.VehicleTrailer.Equals(col.tag)) {
            attachTarget = null;

            // While something is attached, the panel stays open when the trailer leaves the
            // trigger.
            if (!attached) {
                VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.Hide();
                VR_GameSystem.Inst.Gui.vehiclePanel.attachmentPanel.slot = null;
            }            
        }
    }
}
