using UnityEngine;

/// <summary>
/// The field work of a tool or a tractor, done each frame while it is on a field.
/// </summary>
public class FarmFieldWorker : MonoBehaviour {

    [HideInInspector]
    public FarmField farmField;      //Set by the field's triggers

    public bool plow;
    public bool seed;
    public bool trim;
    public bool haverst;
    public bool water;
    public bool fertilize;
    public bool spray;

    VehicleGoodsUser goodsUser;      //What a tool spreads, if it has one

    void Start()
    {
        goodsUser = GetComponent<VehicleGoodsUser>();
    }

    void Update()
    {
        if (farmField == null)
            return;

        if (plow)
            farmField.Plow();
        if (seed)
            farmField.SeedGrain();
        if (trim)
            farmField.Trim();
        if (haverst)
            SendMessage("OnHaverst", farmField.Haverst());
        if (water)
            farmField.ApplyWater();
        if (fertilize && (goodsUser == null || goodsUser.Use(Time.deltaTime)))   //A unit for a second of spreading
            farmField.ApplyFertilizer();
        if (spray)
            farmField.ApplyBug();
    }
}
