/*
 * Simulates one animal each frame. Food and water drain at fixed rates, and only while both are
 * above zero does the animal age and gather milk and fertilizer up to their caps. GetMilk and
 * GetFertilizer take amounts out. GetAdult frees the owning CattleSpot and removes the animal, so
 * cattleSpotOwner must be set first, as CattleArea.PlantCattle does. Clicking the animal opens a
 * status UI bound to it.
 */
using UnityEngine;

/// <summary>
/// An animal on a CattleSpot: while it has food and water it ages and makes milk and fertilizer.
/// </summary>
public class GameCattle : MonoBehaviour {

    [HideInInspector]
    public CattleSpot cattleSpotOwner;

    public DynamicObject milkPrefab;
    public DynamicObject fertilizerPrefab;
    public DynamicObject adultCattlePrefab;
    public GameCattleStatusUI statusUIPrefab;

    [Tooltip("Food and water used a second (of 1).")]
    public float foodUseRatio = 0.01f;
    public float waterUseRatio = 0.01f;
    [Tooltip("Milk and fertilizer made a second.")]
    public float milkRatio = 0.1f;
    public float fertilizerRatio = 0.1f;

    [SerializeField]
    private float maxAge = 30f;
    [SerializeField]
    private float maxMilkAmount = 5f;
    [SerializeField]
    private float maxFertilizerAmount = 5f;

    /// <summary>
    /// Food and water are shares from 0 to 1 and start full.
    /// </summary>
    private float foodAmount = 1f;
    private float waterAmount = 1f;
    private float age;
    private float milkAmount;
    private float fertilizerAmount;

    public float FoodAmount { get { return foodAmount; } }
    public float WaterAmount { get { return waterAmount; } }
    public float Age { get { return age; } }
    public float MaxAge { get { return maxAge; } }
    public float MilkAmount { get { return milkAmount; } }
    public float MaxMilkAmount { get { return maxMilkAmount; } }
    public float FertilizerAmount { get { return fertilizerAmount; } }
    public float MaxFertilizerAmount { get { return maxFertilizerAmount; } }

    private void Update() {
        float delta = Time.deltaTime;
        // At the default 0.01 a second, full food lasts 100 seconds, after which ageing and
        // production stop.
        foodAmount = Mathf.Clamp(foodAmount - foodUseRatio * delta, 0f, 1f);
        waterAmount = Mathf.Clamp(waterAmount - waterUseRatio * delta, 0f, 1f);

        if (foodAmount > 0f && waterAmount > 0f) {
            // Age counts only fed seconds and stops at maxAge, which defaults to 30.
            age = Mathf.Clamp(age + delta, 0f, maxAge);
            // With the defaults of 0.1 a second and a cap of 5, milk is full after 50 fed seconds.
            milkAmount = Mathf.Clamp(milkAmount + milkRatio * delta, 0f, maxMilkAmount);
            fertilizerAmount = Mathf.Clamp(fertilizerAmount + fertilizerRatio * delta, 0f, maxFertilizerAmount);
        }
    }

    public void GetMilk(float amount) {
        // Clamped at 0, so asking for more than is held empties the store without going negative;
        // the amount actually taken is not returned.
        milkAmount = Mathf.Clamp(milkAmount - amount, 0f, maxMilkAmount);
    }

    public void GetFertilizer(float amount) {
        fertilizerAmount = Mathf.Clamp(fertilizerAmount - amount, 0f, maxFertilizerAmount);
    }

    /// <summary>
    /// The grown animal leaves its spot, which can be planted again.
    /// </summary>
    public void GetAdult() {
        cattleSpotOwner.cattle = null;
        cattleSpotOwner.plantUI.gameObject.SetActive(true);
        Destroy(gameObject);
    }

    private void OnMouseDown() {
        GameCattleStatusUI statusUI = Instantiate(statusUIPrefab);
        statusUI.Cattle = this;
    }
}
