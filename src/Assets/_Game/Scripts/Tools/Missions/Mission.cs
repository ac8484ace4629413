using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



[Serializable]
public class MissionEvent : UnityEvent<Mission> { }

public class Mission : MonoBehaviour
{
	#region Vars
    public string missionTitle;
	[HideInInspector]
	public int number;
	[TextArea(5, 10)]
	public string missionDescription;
	public MissionObjective[] objectives;
    private bool inProgress = false;
	private bool isDone = false;

	public MissionEvent onMissionStart; //!< calls when the mission startec
	public MissionEvent onMissionStop; //!< calls when the mission was ended before completing
	public MissionEvent onMissionDone; //!< calls when the mission was completed

	int primaryObjectives; //!< the amount of primary objectives, issues a warning if below 1
	int primaryObjectivesFulfilled; //!< the amount of primary objectives fulfilled
    public int numerMisji;
	#endregion

    public GameObject languageSystem;

	#region Accessors
    public bool InProgress
    {
        get { return inProgress; }
        private set { inProgress = value; }
    }

	public bool Done
	{
		get { return isDone; }
		set
		{
			if (value)
            {
                isDone = value;

                PlayerPrefsX.SetBool(missionTitle+VR_GameSystem.Inst.currentSlot, isDone);
                onMissionDone.SafeInvoke(this);
            }
        }
	}
	#endregion
    void Start()
    {
        languageSystem = GameObject.Find("Languages");
        Invoke("Tlumacz",2);
    }
	#region MonoBehaviour

	void Awake()
	{
		//for easier access to the parent gameobject
		foreach (var o in objectives)
			o.owner = this;
		
	
	}
    void Tlumacz()
    {
        for (int i = 1; i <= objectives.Length; i++)
        {
            objectives[i - 1].description = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, languageSystem.GetComponent<Language>().wierszeTytulowMisji[numerMisji - 1] + 1 + i];
        }
    }
	#endregion

	#region Public
    public void LoadStatus()
    {
        isDone = PlayerPrefsX.GetBool(missionTitle + VR_GameSystem.Inst.currentSlot);
    }
    public void SaveStatus()
    {
        PlayerPrefsX.SetBool(missionTitle + VR_GameSystem.Inst.currentSlot, true);
	}




	#region Callbacks


	void StartObjectives()
	{
		//counting the primary quests as well as adding some callbacks
		var hasPrimary = false;

		primaryObjectives = 0;
		primaryObjectivesFulfilled = 0;

		foreach (var o in objectives)
		{
			if(o.type == MissionObjective.ObjectiveType.OT_PRIMARY)
			{
				primaryObjectives++;
				hasPrimary = true;
				o.OnObjectiveFulfilled.AddListener(OnPrimaryFulfilled);
				
			}
			else
			{
				o.OnObjectiveFulfilled.AddListener(OnObjectiveFulfilled);
			}

			o.OnObjectiveFailed.AddListener(OnObjectiveFailed);
			
			
			//finally we can run the objectives
			o.StartObjective();
		}

		if (!hasPrimary)
			Debug.LogWarning("[Mission] "+missionTitle + " mission has no primary objective! It requires at least one. The current mission is not winnable.");

	}

    public void RestartObjectives()
	{

		foreach (var o in objectives)
		{
			o.Available = true;
            o.Fulfilled = false;
		}
	}
		
	public void StartMission()
	{
		RestartObjectives();
		StartObjectives();

		inProgress = true;

		onMissionStart.SafeInvoke(this);
	}
	void OnObjectiveFailed(MissionObjective mo)
	{
		VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_FAILED);
	}
	void OnObjectiveFulfilled(MissionObjective mo)
	{
		VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_DONE);
	}
	void OnPrimaryFulfilled(MissionObjective mo)
	{
		primaryObjectivesFulfilled++;

		//somehow check if all of the premerary objectives are done
		if (primaryObjectivesFulfilled == primaryObjectives)
		{
			VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_MISSION_DONE);

            Debug.Log("[Mission] Congratulations! You've won.");

            Done = true; //make it appear as completed for other parts of the logic

            SaveStatus();
			//mission completed

		}
		else
		{
			VR_GameSystem.Inst.missions.PlaySound(MissionSystem.MissionSoundType.MST_OBJECTIVE_DONE);
		}

	}

	#endregion
	#endregion

	public void StopMission()
	{
		if (inProgress)
		{
			inProgress = false;

			if (onMissionStop != null)
				onMissionStop.Invoke(this);


			//we remove the callbacks
			foreach (var o in objectives)
			{
				if (o.type == MissionObjective.ObjectiveType.OT_PRIMARY)
				{
					o.OnObjectiveFulfilled.RemoveListener(OnPrimaryFulfilled);
				}
				else
				{
					o.OnObjectiveFulfilled.RemoveListener(OnObjectiveFulfilled);
				}

				o.OnObjectiveFailed.RemoveListener(OnObjectiveFailed);

				//the objectives should be stopped here
				o.StopObjective();
			}

		}
	}
}
