/*
 * Manages a set of CattleSpots. Start links each spot and its plant UI back to this area.
 * PlantCattle fills a free spot with a new animal taken from the player's carrier. Update
 * recomputes the area's average food, water and milk every frame. The player's trigger enter and
 * exit raise game-wide events, and leaving also raises the area's own event.
 */
using UnityEngine;
using VR.Events;

/// <summary>
/// An area with spots where the player plants cattle from the animal trailer.
/// </summary>
public class CattleArea : MonoBehaviour {

    public CattleSpot[] spots;
    public GameCattle cattlePrefab;

    [HideInInspector]
    public float areaFood;
    [HideInInspector]
    public float areaWater;
    [HideInInspector]
    public float areaMilk;

    [HideInInspector]
    public GameCattleEvent OnCattlePlace;
    [HideInInspector]
    public CattleAreaEvent OnPlayerLeaveCattleArea;

    private VR_GameSystem gs;

    /// <summary>
    /// Counts the filled spots anew on each call, so it is 0 when every spot is empty.
    /// </summary>
    public int CattleAmount {
        get {
            int amount = 0;
            foreach (CattleSpot spot in spots) {
                if (spot.cattle != null) {
                    amount++;
                }
            }
            return amount;
        }
    }

    /// <summary>
    /// Equals the spot count, because PlantCattle refuses a spot that already holds an animal.
    /// </summary>
    public int CattleAmountLimit {
        get { return spots.Length; }
    }

    private void Start() {
        gs = VR_GameSystem.Inst;
        foreach (CattleSpot spot in spots) {
            spot.owner = this;
            spot.plantUI.cattleArea = this;
            spot.plantUI.cattleSpot = spot;
        }
    }

    private void Update() {
        float food = 0f, water = 0f, milk = 0f;
        foreach (CattleSpot spot in spots) {
            if (spot.cattle != null) {
                food += spot.cattle.FoodAmount;
                water += spot.cattle.WaterAmount;
                // Milk is turned into each animal's fill share (0..1) to match food and water,
                // which are already shares. For example, 2.5 of 5 and 5 of 5 sum to 1.5, which
                // averages to 0.75.
                milk += spot.cattle.MilkAmount / spot.cattle.MaxMilkAmount;
            }
        }
        int amount = CattleAmount;
        // Averages over the filled spots only; with none filled, all three stay 0 instead of
        // dividing by zero.
        areaFood = amount > 0 ? food / amount : 0f;
        areaWater = amount > 0 ? water / amount : 0f;
        areaMilk = amount > 0 ? milk / amount : 0f;
    }

    /// <summary>
    /// Takes a cow out of the player's trailer and stands it on the free spot.
    /// </summary>
    public void PlantCattle(CattleSpot spot) {
        ObjectCarrier carrier = GameOperator.GetObjectCarrier();
        // Short-circuiting calls carrier.Use last, so a cow is taken from the trailer only when a
        // carrier exists and the spot is free.
        if (carrier == null || spot.cattle != null || !carrier.Use(DynamicObject.DynamicObjectType.DOT_COW)) {
            return;
        }

        GameCattle cattle = Instantiate(cattlePrefab, spot.transform.position, spot.transform.rotation);
        // Links the animal and the spot both ways so that GameCattle.GetAdult can free the spot
        // later.
        cattle.cattleSpotOwner = spot;
        spot.cattle = cattle;
        // Hides the plant button while the spot is taken; GameCattle.GetAdult shows it again.
        spot.plantUI.gameObject.SetActive(false);
        OnCattlePlace.SafeInvoke(cattle);
    }

    private void OnTriggerEnter(Collider col) {
        if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player)) {
            gs.Events.OnPlayerEnterCattleArea.SafeInvoke(this);
        }
    }

    private void OnTriggerExit(Collider col) {
        if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player)) {
            // Raises the game-wide event for the GUI first, then this area's own event.
            gs.Events.OnPlayerLeaveCattleArea.SafeInvoke(this);
            OnPlayerLeaveCattleArea.SafeInvoke(this);
        }
    }
}
