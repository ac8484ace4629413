using UnityEngine;

/// <summary>
/// The fuel of a vehicle that drives. Driving itself moves the transform; the distance it moves uses fuel.
/// </summary>
public class VehicleMovement : MonoBehaviour {

    [SerializeField]
    private float maxFuel = 99f;
    [SerializeField]
    private float fuel = 99f;
    public float fuelEfficiency = 0.1f;   //Fuel used a metre

    private Vector3 lastPosition;

    public float MaxFuel {
        get { return maxFuel; }
    }

    public float Fuel {
        get { return fuel; }
        set { fuel = Mathf.Clamp(value, 0f, maxFuel); }
    }

    void Start() {
        lastPosition = transform.position;
    }

    void Update() {
        float distance = (transform.position - lastPosition).magnitude;
        lastPosition = transform.position;

        if (distance > 0f) {
            ConsumeFuel(distance * fuelEfficiency);
        }
    }

    /// <summary>
    /// Uses the amount of fuel.
    /// </summary>
    public void ConsumeFuel(float amount) {
        Fuel -= amount;
        VR_GameSystem.Inst.Events.OnFuelChange.SafeInvoke(Fuel);
    }
}
