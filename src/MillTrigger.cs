/*
 * Shows the mill GUI button while a collider whose attached rigidbody is tagged as the player is
 * inside the trigger, and hides it again on exit.
 */
using UnityEngine;

public class MillTrigger : MonoBehaviour {

    public void OnTriggerEnter(Collider col)
    {
         if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.MillButton.SetActive(true);
            }
    }

    public void OnTriggerExit(Collider col)
    {
            if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.MillButton.SetActive(false);
            }
    }
}
