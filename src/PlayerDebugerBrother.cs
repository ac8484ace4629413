/*
 * Debug helpers that teleport the player, and any attached vehicle, next to a scene landmark, and
 * that change the time scale, fill the shed and force a tree plant. Each teleport finds the first
 * object of the matching type, logs and returns if there is none, and passes its position to
 * PlayerToSpot.
 */
using UnityEngine;

public class PlayerDebugerBrother : MonoBehaviour {

    private GameObject shopPanel;
    private GameObject fuelPanel;
    private GameObject shedPanel;

    private void PlayerToSpot(Transform target) {
        PlayerToSpot(target.position);
    }

    /// <summary>
    /// pos is a copy, so the offsets change only the destination: 2 up, +3 on z and -3 on x from
    /// the target. An attached vehicle keeps its offset to the player. With the player at the
    /// origin, the vehicle at (0,0,-4) and the target at (10,0,10), the player lands at (7,2,13)
    /// and the vehicle at (7,2,9).
    /// </summary>
    private void PlayerToSpot(Vector3 pos) {
        VR_GameSystem gs = VR_GameSystem.Inst;
        pos.y += 2f;
        pos.z += 3f;
        pos.x -= 3f;
        // The vehicle's offset must be read before the player moves, because afterwards the
        // player's old position is gone.
        if(gs.Player.attachmentSlot.Attached != null) {
            Vector3 deltaPos = gs.Player.attachmentSlot.Attached.vehicle.transform.position - gs.Player.transform.position;
            gs.Player.attachmentSlot.Attached.vehicle.transform.position = (pos + deltaPos);
        }
        gs.Player.transform.position = pos;
    }

    public void TeleportPlayerToShed() {
        ShedStorageTrigger shed = GameObject.FindObjectOfType<ShedStorageTrigger>();
        if(shed == null) {
            Debug.Log("[PlayerDebugerBrother] No shed found.", this);
            return;
        }
        PlayerToSpot(shed.transform.position);
    }

    public void TeleportPlayerToShop() {
        ShopCenterTrigger shop = GameObject.FindObjectOfType<ShopCenterTrigger>();
        if (shop == null) {
            Debug.Log("[PlayerDebugerBrother] No shop found.", this);
            return;
        }
        PlayerToSpot(shop.transform.position);
    }

    public void TeleportPlayerToTreeArea() {
        TreeArea treeArea = GameObject.FindObjectOfType<TreeArea>();
        if (treeArea == null) {
            Debug.Log("[PlayerDebugerBrother] No TreeArea found.", this);
            return;
        }
        PlayerToSpot(treeArea.transform.position);
    }

    public void TeleportPlayerToCattleArea() {
        CattleArea cattleArea = GameObject.FindObjectOfType<CattleArea>();
        if (cattleArea == null) {
            Debug.Log("[PlayerDebugerBrother] No CattleArea found.", this);
            return;
        }
        PlayerToSpot(cattleArea.transform.position);
    }

    public void TeleportPlayerToWindmill() {
        MillTrigger millTrigger = GameObject.FindObjectOfType<MillTrigger>();
        if (millTrigger == null) {
            Debug.Log("[PlayerDebugerBrother] No mill found.", this);
            return;
        }
        PlayerToSpot(millTrigger.transform.position);
    }

    public void TeleportPlayerToPetrolStation() {
        PetrolStationTrigger petrolStationTrigger = GameObject.FindObjectOfType<PetrolStationTrigger>();
        if (petrolStationTrigger == null) {
            Debug.Log("[PlayerDebugerBrother] No PetrolStation found.", this);
            return;
        }
        PlayerToSpot(petrolStationTrigger.transform.position);
    }

    public void TeleportPlayerToFarmField() {
        FarmField farm = GameObject.FindObjectOfType<FarmField>();
        if (farm == null) {
            Debug.Log("[PlayerDebugerBrother] No FarmField found.", this);
            return;
        }
        PlayerToSpot(farm.transform.position);
    }

	/// <summary>
	/// A value of 0 pauses time-scaled updates and 1 restores normal speed.
	/// </summary>
	public void SetTimescale(float value) {
		Time.timeScale = value;
	}

    public void OpenShed() {

    }

    public void OpenShop() {

    }

    public void OpenFuel() {

	}

    public void AddEveryItemToShed() {
        VR_GameSystem.Inst.GC.shed.AddEveryItem();
    }

	/// <summary>
	/// Acts on the first tree area in the list, which has to exist.
	/// </summary>
	public void ForcePlantTree() {
		VR_GameSystem.Inst.GC.treeContents.treeAreas[0].ForcePlantTree();
	}
}
