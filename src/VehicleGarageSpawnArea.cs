using UnityEngine;
using VR.Events;
using UnityEngine.Events;

public class VehicleGarageSpawnArea : MonoBehaviour {
	public Transform target;
	//This is set when vehicle enters garage area. If return to garage button is pressed, this will be used to instantiate the default vehicle prefab.
	private Vehicle vehicle;

	public Vehicle VehicleInArea {
		get { return vehicle; }
		set { vehicle = value; }
	}

	public GarageSpawnAreaEvent OnVehicleEnterGarageArea;
	public GarageSpawnAreaEvent OnVehicleLeaveGarageArea;

	private VR_GameSystem gs;

	void OnTriggerEnter(Collider col) {

		// Trigger colliders and colliders without a rigidbody are skipped. The Vehicle is looked
		// up on the rigidbody's object, so a vehicle's child colliders also count.
		if (col.isTrigger) {
			return;
		}

		if(col.attachedRigidbody == null) {
			return;
		}

		Vehicle v = col.attachedRigidbody.gameObject.GetComponent<Vehicle>();

		//stop peform is not vehicle
		if(v == null) {
			return;
		}

		// The latest vehicle to enter replaces any earlier one.
		vehicle = v;
		OnVehicleEnterGarageArea.SafeInvoke(new VehicleGarageSpawnAreaEventInfo(this, vehicle));
	}

	void OnTriggerExit(Collider col) {

		if (col.isTrigger) {
			return;
		}

		if (col.attachedRigidbody == null) {
			return;
		}

		Vehicle v = col.attachedRigidbody.gameObject.GetComponent<Vehicle>();

		//stop peform is not vehicle
		if (v == null) {
			return;
		}

		// The leave event fires for any vehicle, including one that is not stored.
		OnVehicleLeaveGarageArea.SafeInvoke(new VehicleGarageSpawnAreaEventInfo(this, v));

		// The stored vehicle is cleared only when that same vehicle leaves, so other vehicles
		// leaving keep it.
		if(v == vehicle) {
			vehicle = null;
		}
	}

	private void Spawn(GameVehicle gv) {

	}

	private void Despawn() {

	}
}

/// <summary>
/// Event payload carrying the area and the vehicle that entered or left it.
/// </summary>
public class VehicleGarageSpawnAreaEventInfo{
	public VehicleGarageSpawnArea spawnArea;
	public Vehicle vehicle;

	public VehicleGarageSpawnAreaEventInfo(VehicleGarageSpawnArea _spawnArea, Vehicle _vehicle) {
		spawnArea = _spawnArea;
		vehicle = _vehicle;
	}
}
