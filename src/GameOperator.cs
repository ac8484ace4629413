/*
 * Static helpers that find the vehicle attached to the player's attachment slot and act on its
 * object carrier or goods user. They check whether an item's type is accepted, load items and
 * spawn item instances from prefabs. Every lookup returns null when nothing is attached, and
 * callers such as the mill panel and shed slots rely on that null to refuse loading.
 */
using UnityEngine;
using System;

public class GameOperator : MonoBehaviour {

	/// <summary>
	/// Resolves the attached vehicle's carrier, or returns null when no attachment is present.
	/// </summary>
	private static ObjectCarrier _GetPlayerItemTarget (DynamicObject item) {
		Attachment targetVehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached;
		if (targetVehicle == null)
			return null;
			
		Vehicle vehicle = targetVehicle.vehicle;
		return vehicle.objectCarrier;
	}

	public static bool CanPlayerLoadItem (DynamicObject item) {
		ObjectCarrier target = _GetPlayerItemTarget (item);
		if (target == null)
			return false;

		// Only the type is matched here and free space is not checked, so callers such as ShedSlot
		// test FreeSlots separately. For example, a carrier that accepts only wheat seeds rejects
		// flour.
		for (int i = 0; i < target.acceptedTypes.Length; i++) {
			if (item.type == target.acceptedTypes[i])
				return true;
		}

		return false;

	}

	public static void PlayerLoadItem (DynamicObject item, ObjectCarrier carrier) {
		if (carrier != null && CanPlayerLoadItem (item))
			carrier.Load (item.ofp);
	}

	public static bool SafePlayerLoadItem (DynamicObject itemPrefab) {
		ObjectCarrier target = _GetPlayerItemTarget (itemPrefab);

		if(target == null)
			return false;
		
		// Both refusals happen before spawning, so a missing or full carrier leaves no stray
		// instance in the world.
		if(target.FreeSlots == 0)
			return false;

		var item = SpawnItemOnWorld(itemPrefab);

		target.QuickLoad(item.ofp);

		return true;
	}

	public static DynamicObject SpawnItemOnWorld (DynamicObject prefab) {
		return UnityEngine.Object.Instantiate (prefab);
	}

	public static DynamicObject SpawnItemOnWorld (DynamicObject prefab, Transform target) {
		return UnityEngine.Object.Instantiate (prefab, target.position, target.rotation);
	}

	public static DynamicObject SpawnItemOnPlayer (DynamicObject prefab) {

		return null;
	}
	
	public static ObjectCarrier GetObjectCarrier () {
		Attachment targetVehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached;
		if (targetVehicle == null)
			return null;

		return targetVehicle.vehicle.objectCarrier;
	}

	/// <summary>
	/// Unlike GetObjectCarrier and GetGoodsUser, this also returns null when the player has no
	/// attachment slot.
	/// </summary>
	public static Vehicle GetAttachedVehicle () {
		AttachmentSlot slot = VR_GameSystem.Inst.Player.attachmentSlot;
		if (slot == null)
			return null;
		
		Attachment targetVehicle = slot.Attached;
		if(targetVehicle == null)
			return null;
		
		return targetVehicle.vehicle;
	}
	
	public static VehicleGoodsUser GetGoodsUser () {
		Attachment targetVehicle = VR_GameSystem.Inst.Player.attachmentSlot.Attached;
		if (targetVehicle == null)
			return null;
		
		return targetVehicle.vehicle.goodsUser;
	}
}
