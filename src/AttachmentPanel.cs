using UnityEngine;

/// <summary>
/// Shown when a trailer meets the tractor's hook: attaches and detaches it.
/// </summary>
public class AttachmentPanel : MonoBehaviour {

    /// <summary>
    /// Filled at runtime rather than in the Inspector; Attach and Detach need slot set first.
    /// </summary>
    [HideInInspector]
    public AttachmentSlot slot;
    [HideInInspector]
    public Attachment target;

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Attach() {
        slot.Attach(target);
    }

    public void Detach() {
        // Detaches only when something is attached, so an empty slot is left alone.
        if (slot.Attached != null) {
            slot.Detach();
        }
    }
}
