using UnityEngine;
using VR.Events;
using UnityEngine.Events;

public class VehicleGarageHiderUI: MonoBehaviour {
	[SerializeField]
	private CanvasCameraFacer cameraFacer;
	[SerializeField]
	private AudioClip vehicleHideClip;

	private Vehicle _vehicle;
	private VehicleGarageSpawnArea _spawnArea;
	//if a vehicle is leaving via vehicle garage button, dont destroy this, but on vehicle despawn
	private bool blockDestroy;

	public Vehicle vehicle {
		get { return _vehicle; }
	}

	/// <summary>
	/// Init the component by setting internal variables and adding listeners to events.
	/// </summary>
	public void Init(VehicleGarageSpawnArea spawnArea, Vehicle vehicle) {
		//remove listeners from old vehicle, in case the same component is reused
		if (_vehicle != null) {
			_vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
		}
		//remove listeners from old spawnarea, just in case
		if (_spawnArea != null) {
			_spawnArea.OnVehicleLeaveGarageArea.RemoveListener(OnVehicleLeaveGarageArea);
		}
		//assign new vehicle reference
		_vehicle = vehicle;
		// Both arguments must be non-null; the lines below dereference them.
		_spawnArea = spawnArea;
		//make the panel face the vehicle
		cameraFacer.target = _vehicle.GetComponent<Transform>();
		//add listener to this panel, so that it dies once the vehiclel disappears due to other reasons
		_vehicle.OnVehicleDespawn.AddListener(OnVehicleDespawn);
		_spawnArea.OnVehicleLeaveGarageArea.AddListener(OnVehicleLeaveGarageArea);
	}

	private void OnDestroy() {
		// Null when Init never ran.
		if (_vehicle != null) {
			_vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
		}
		if (_spawnArea != null) {
			_spawnArea.OnVehicleLeaveGarageArea.RemoveListener(OnVehicleLeaveGarageArea);
		}
	}

	/// <summary>
	/// Despawn route, with no hide sound. It shares blockDestroy with Destroy, so whichever runs
	/// first wins.
	/// </summary>
	public void SafeDestroy() {
		if (!blockDestroy) {
			blockDestroy = true;
			GameObject.Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Make sure this doesnt get destroyed twice, as this will cause errors on listeners.
	/// </summary>
	private void Destroy() {
		// GameObject.Destroy waits until the frame ends, so this flag stops a second call in the
		// same frame.
		if (!blockDestroy) {
			if (vehicleHideClip != null) {
				VR_GameSystem.Inst.Audio.Play(vehicleHideClip);
			}
			blockDestroy = true;
			GameObject.Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// The area reports every vehicle that leaves; only this panel's own vehicle closes it.
	/// </summary>
	private void OnVehicleLeaveGarageArea(VehicleGarageSpawnAreaEventInfo info) {
		if (info.vehicle == _vehicle) {
			Destroy();
		}
	}

	private void OnVehicleDespawn(Vehicle vehicle) {
		SafeDestroy();
	}

	/// <summary>
	/// Hide vehicle into garage by calling vehicle function.
	/// </summary>
	public void HideVehicleToGarage() {
		if (_vehicle == null) {
			Debug.LogError("[VehicleGarageHiderUI] The vehicle to hide is null!");
			return;
		}
		_vehicle.HideToGarage();
	}
}
