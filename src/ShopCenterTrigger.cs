/*
 * Shows the shop GUI button while a collider whose attached rigidbody, not the collider itself, is
 * tagged as the player is inside the trigger.
 */
using UnityEngine;

public class ShopCenterTrigger : MonoBehaviour {

 public void OnTriggerEnter(Collider col)
    {

            if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.ShopButton.SetActive(true);
            }
    }

    public void OnTriggerExit(Collider col)
    {
            if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.ShopButton.SetActive(false);
            }
    }
}
