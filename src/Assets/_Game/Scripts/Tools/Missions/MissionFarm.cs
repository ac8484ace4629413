using UnityEngine;

//MissionFarm holds an array of Missions (quests) and marks them for the game system (whether they are available or not)
public class MissionFarm : MonoBehaviour
{
	#region Vars
	[SerializeField]
	public bool available; 	//!< whether the mission farm is available to the player. Affects appearance on the farms panel
	#endregion

    public string sceneName;

    public string farmName; //!< name that appears on the gui

	public Sprite farmWideImage; //!< a 'wide' image that displays when the player hoovers on the farm button

	public Sprite farmMinimapImage; 	//!< a small image that represents the farm (usualy with a missions placed on it)

	public Mission[] missions;

	bool initialized = false;

	#region MonoBehaviour
	void OnEnable()
	{
		if (!initialized)
		{
			for (int i = 0; i < missions.Length; i++)
			{
				missions[i].number = i + 1; //so we eliminate the possibility of 0 and can treat missions[0] as a 'no index' number
			}
		}
	}
	#endregion


	#region Public
	public Mission GetMission(int id)
	{
		if (missions.Length > id)
		{
			if (missions[id] == null)
				Debug.LogError("[MissionFarm] Can't get mission of id " + id + ". It doesn't exist.");

			return missions[id];
		}
		Debug.LogError("[MissionFarm] Can't return a mission of id " + id + ". It doesn't exist.");

		return null;
	}


	public void ReloadMissions()
	{
		Transform t = GetComponent<Transform>();
		missions = t.GetComponentsInChildren<Mission>();

		if (missions.Length > 0)
			Debug.Log("[MissionFarm] : Missions reloaded successfully!");
		else
			Debug.LogWarning("[MissionFarm] : There are no child missions in the MissionFarm gameobject.");
	}

	public void LoadMissionsStatus()
	{
		//the availability should already be initialized before calling this function

		if (available == false)
		{
			available = PlayerPrefsX.GetBool(this.name + VR_GameSystem.Inst.currentSlot);
		}


		foreach (var m in missions)
		{
			m.LoadStatus();
		}
	}
	#endregion

}
