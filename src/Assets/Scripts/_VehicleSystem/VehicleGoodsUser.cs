using UnityEngine;

/// <summary>
/// A tool that uses goods (eg. fertilizer) loaded into it from the shed.
/// </summary>
public class VehicleGoodsUser : MonoBehaviour {

    public DynamicObject.DynamicObjectType[] supportedTypes;
    public int amount;                    //Units of goods it holds
    float used;                           //The share of the next unit already used

    public bool DoesSupport(DynamicObject.DynamicObjectType type) {
        return System.Array.IndexOf(supportedTypes, type) >= 0;
    }

    /// <summary>
    /// Loads one unit of the type.
    /// </summary>
    public void Load(DynamicObject.DynamicObjectType type) {
        if (DoesSupport(type)) {
            amount++;
        }
    }

    /// <summary>
    /// Uses a share of a unit; false when it holds none.
    /// </summary>
    public bool Use(float share) {
        if (amount == 0)
            return false;
        used += share;
        if (used >= 1) { used -= 1; amount--; }
        return true;
    }
}
