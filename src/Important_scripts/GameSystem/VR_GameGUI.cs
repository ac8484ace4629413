using UnityEngine;

/// <summary>
/// The game's GUI: the menu, the loading screen and the HUD's panels and buttons.
/// </summary>
public class VR_GameGUI : MonoBehaviour
{
    public VehiclePanel vehiclePanel;
    public MinimapPanel minimap;
    public LoadingScreen loadingScreen;
    public GameObject MenuGUI;
    public GameObject MillButton;
    public GameObject PetrolButton;
    public GameObject ShedButton;
    public GameObject ShopButton;
    public VehicleGarageHiderUI vehicleGarageHiderPrefab;

    /// <summary>
    /// The free game shows ads.
    /// </summary>
    public bool AdsEnabled = true;

    /// <summary>
    /// Called by a garage area when a vehicle enters it: shows the vehicle's garage UI.
    /// </summary>
    public void OnVehicleEnterGarageArea(VehicleGarageSpawnAreaEventInfo info)
    {
        VehicleGarageHiderUI hider = Instantiate(vehicleGarageHiderPrefab);
        hider.Init(info.spawnArea, info.vehicle);
    }
}
