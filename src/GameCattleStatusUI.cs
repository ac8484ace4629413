/*
 * Shows the status of one cattle animal and lets the player collect milk, fertilizer or the grown
 * animal. Assigning Cattle moves a leave listener onto that animal's cattle area, and leaving that
 * area destroys the panel. While enabled, the panel refreshes every half second from the animal's
 * values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameCattleStatusUI : MonoBehaviour {

    private GameCattle cattle;

	[SerializeField]
    private Slider foodSlider;
	[SerializeField]
	private Slider waterSlider;
	[SerializeField]
	private Slider ageSlider;
	[SerializeField]
	private Text milkText;
	[SerializeField]
	private Text fertilizerText;
	[SerializeField]
	private Text cattleText;

	[SerializeField]
	private GameObject collectMilkButton;
	[SerializeField]
	private GameObject collectFerilizerButton;
	[SerializeField]
	private GameObject collectCattleButton;

	public CanvasCameraFacer cameraFacer;

	/// <summary>
	/// Pairs each color with a threshold value, from red at 0.2 up to purple at 0.8.
	/// </summary>
	[Header("Slider colors")]
	private StatusColor[] sliderColors = new StatusColor[] { new StatusColor(new Color(1f, 0f, 0f), 0.2f), new StatusColor(new Color(1f, 0.65f, 0f), 0.4f), new StatusColor(new Color(0, 1f, 0f), 0.6f), new StatusColor(new Color(0.9f, 0f, 0.9f), 0.8f) };

	public GameCattle Cattle {
		get { return cattle; }
		// Removing the listener from the old area before adding it to the new one keeps a replaced
		// animal's area from still destroying this panel.
		set {
			if (cattle != null) {
				cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
			}

			cattle = value;
			if(cattle != null) {
				cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.AddListener(OnPlayerLeaveCattleArea);
            }
        }
	}

	public void OnEnable() {
        if (cattle != null) {
			cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.AddListener(OnPlayerLeaveCattleArea);
        }
		InvokeRepeating("UpdateUI", 0, 0.5f);
    }

	public void OnDisable() {
		if (cattle != null) {
			cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
		}
		CancelInvoke();
    }

    /// <summary>
    /// Needs cattle to be set. The age bar shows Age as a share of MaxAge, and each collect button
    /// appears once its amount reaches 1. When Age reaches MaxAge, the cattle text becomes 1/1 and
    /// the collect cattle button shows.
    /// </summary>
    private void UpdateUI() {
        foodSlider.value = cattle.FoodAmount;
		waterSlider.value = cattle.WaterAmount;
		ageSlider.value = (cattle.Age / cattle.MaxAge);
		milkText.text = cattle.MilkAmount + "/" + cattle.MaxMilkAmount;
		fertilizerText.text = cattle.FertilizerAmount + "/" + cattle.MaxFertilizerAmount;
		cattleText.text = "0/1";
		if(cattle.MilkAmount >= 1) {
			collectMilkButton.SetActive(true);
		}
		else {
			collectMilkButton.SetActive(false);
        }
		if(cattle.FertilizerAmount >= 1) {
			collectFerilizerButton.SetActive(true);
		}
		else {
			collectFerilizerButton.SetActive(false);
        }
		if(cattle.MaxAge <= cattle.Age) {
			cattleText.text = "1/1";
			collectCattleButton.SetActive(true);
		}
		else {
			collectCattleButton.SetActive(false);
        }
    }

    [System.Serializable]
    private struct StatusColor {
        private Color color;
        private float value;
        public StatusColor(Color _color, float _value) {
            color = _color;
            value = _value;
        }
    }

    /// <summary>
    /// Unsubscribes before destroying the panel, so the area's event no longer holds this handler.
    /// </summary>
    public void OnPlayerLeaveCattleArea(CattleArea area) {
        cattle.cattleSpotOwner.owner.OnPlayerLeaveCattleArea.RemoveListener(OnPlayerLeaveCattleArea);
        Destroy(this.gameObject);
    }

    public void OnPlayerEnterCattleArea(CattleArea area) {
        
    }

	public void CollectMilk() {
		// The conditions short-circuit: the item is loaded only if the player can take it, and one
		// unit is taken from the animal only after the load succeeds.
		if (cattle.MilkAmount > 0 && GameOperator.CanPlayerLoadItem(cattle.milkPrefab) && GameOperator.SafePlayerLoadItem(cattle.milkPrefab)) {
			cattle.GetMilk(1f);
            UpdateUI();
        }
	}

	public void CollectFertilizer() {
		if (cattle.FertilizerAmount > 0 && GameOperator.CanPlayerLoadItem(cattle.fertilizerPrefab) && GameOperator.SafePlayerLoadItem(cattle.fertilizerPrefab)) {
			cattle.GetFertilizer(1f);
            UpdateUI();
        }
	}

	public void CollectCattle() {
		// Collecting the grown animal ends its status, so the panel destroys itself instead of
		// refreshing.
		if (cattle.Age >= cattle.MaxAge && GameOperator.CanPlayerLoadItem(cattle.adultCattlePrefab) && GameOperator.SafePlayerLoadItem(cattle.adultCattlePrefab)) {
			cattle.GetAdult();
			Destroy(this.gameObject);
		}
	}
}
