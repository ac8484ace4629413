 using UnityEngine;

public class PlayerStats : MonoBehaviour {

	int cash;	/*!< Player's current cash */

	public int misjaStart;

	/// <summary>
	/// The fuel value which drains during driwill. The limit is set in VehicleMovement script.<see cref="VehicleMovement"/>
	/// Use ConsumeFuel (float amount) method in case of fuel consumption which should take into account a fuel efficiency.
	/// </summary>
	public float Fuel {
		get { return VR_GameSystem.Inst.Player.vehicleMovement.Fuel; }
		set { 
			VR_GameSystem.Inst.Player.vehicleMovement.Fuel = value;
			if(VR_GameSystem.Inst.Events.OnFuelChange != null)
				VR_GameSystem.Inst.Events.OnFuelChange.Invoke(value);
		}
	}

	/// <summary>
	/// The maximum fuel of the player's current vehicle
	/// </summary>
	public float MaxFuel {
		get { return VR_GameSystem.Inst.Player.vehicleMovement.MaxFuel; }
	}

	/// <summary>
	/// The player's cash
	/// </summary>
	public int Cash {
		get { return cash; }
		set {
			cash = value;
			if(VR_GameSystem.Inst.Events.OnCashChange != null)
				VR_GameSystem.Inst.Events.OnCashChange.Invoke(value); 
		}
	}

	/// <summary>
    /// Load stats by use of PlayerPrefs
    /// </summary>
	public void LoadStats()
	{
        if (PlayerPrefs.HasKey("Cash" + VR_GameSystem.Inst.currentSlot))
            Cash = PlayerPrefs.GetInt("Cash" + VR_GameSystem.Inst.currentSlot, Cash);
			else if(!PlayerPrefs.HasKey("Cash" + VR_GameSystem.Inst.currentSlot))
        	Cash = 0;

        if (PlayerPrefs.HasKey("Misja" + VR_GameSystem.Inst.currentSlot))
            misjaStart = PlayerPrefs.GetInt("Misja" + VR_GameSystem.Inst.currentSlot);
			else if (!PlayerPrefs.HasKey("Misja" + VR_GameSystem.Inst.currentSlot))
			misjaStart = 0;
	}

	/// <summary>
	/// Save stats by use of PlayerPrefs
	/// </summary>
    public void SaveStats()
    {
        PlayerPrefs.SetInt("Cash" + VR_GameSystem.Inst.currentSlot, Cash);
        PlayerPrefs.SetInt("Misja" + VR_GameSystem.Inst.currentSlot, misjaStart);
    }

	/// <summary>
	/// Set the current save slot
	/// </summary>
    public void UstawCurrentSlot(string cslot)
    {
        VR_GameSystem.Inst.currentSlot = cslot;
    }
	
	 /// <summary>
    /// Update stats to change the mission in quest
    /// </summary>
    public void UstawKolejnaMisje()
    {
        misjaStart++; 
    }

}
