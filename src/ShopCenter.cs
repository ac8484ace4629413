/*
 * Toggles the shop GUI button when a collider that is itself tagged as the player enters or leaves
 * the trigger.
 */
using UnityEngine;

public class ShopCenter : MonoBehaviour {

    public void OnTriggerEnter(Collider col)
    {

        if (col.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.ShopButton.SetActive(true);
            }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.CompareTag(GameObjectTags.Player))
            {
                VR_GameSystem.Inst.Gui.ShopButton.SetActive(false);
            }
    }
}
