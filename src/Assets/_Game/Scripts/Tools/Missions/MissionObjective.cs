using System;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// MissionObjective class is a container for descriptions of what needs to be done by the player in his quest 
/// as well as it's color coding.
///
/// This class does not contain any visual aspects of the ui on the screen.
/// The ui is managed by the MissionObjectiveUI
/// </summary>
#region Event declarations
[Serializable]
public class MissionObjectiveEvent : UnityEvent<MissionObjective> { }

public class MissionObjetiveEvent : UnityEvent<MissionObjective> { }
#endregion

[Serializable]
public class MissionObjective
{
	#region Vars
	public GameObject gameSystem;

	public string name;
	/// <summary>
	/// Type of the objective (mission).
	/// </summary>
	public enum ObjectiveType
	{
		OT_PRIMARY=0, //!< primary mission, one is required to finish a quest
        OT_SECONDARY,  //!< secondary mission, rewarding when completed but not required to finish the quest
        OT_PREMIUM  //!< premium mission - rewarding and doesn't directly affect the main quest.
	}

    [TextArea(2, 10)]
    public string description;

	[SerializeField]
	private MissionObjectiveProxy objectiveProxyPrefab;

    private MissionObjectiveProxy currentObjectiveProxy;

	public ObjectiveType type = ObjectiveType.OT_PRIMARY;

	[HideInInspector]
	public Mission owner;

	private bool available = false; //!< whether this object is available or not - unavailable objectives begin not their creation

	bool fulfilled = false; //!< has the objective been completed
	[HideInInspector]
	public MissionObjectiveEvent OnObjectiveAvailable; //!< called whenewer the objective turns available
	[HideInInspector]
	public MissionObjectiveEvent OnObjectiveFailed; //!< called if the objective cannot be preformed - it's not lost tho
	[HideInInspector]
	public MissionObjectiveEvent OnObjectiveFulfilled; //!< called when objective has been preformed
	[HideInInspector]
	public MissionObjectiveEvent OnObjectiveUnfulfilled; //!< sometimes when the objective needs to be unfulfilled due to changes

    public float cashReward = 1000; //!< how much money the player will receive for completing the objective
	#endregion

	#region constructor
	public MissionObjective()
	{
		available = false;
		fulfilled = false;
	}
	#endregion

	#region Accessors + Public
	public bool Available
	{
		get { return available; }
		set
		{
			// Events fire only on a real change. Assigning the current value does nothing.
			if (available != value)
			{
				available = value;

				//now the event part
				if (available)
				{
					// Listeners are told before the proxy exists.
					OnObjectiveAvailable.SafeInvoke(this);
					CreateObjectiveProxy();
				}
				else
				{
					// Losing availability counts as a failure only while unfulfilled, so a
					// fulfilled objective closes without OnObjectiveFailed.
					if (!fulfilled) //it either needs to be fulfilled or failed
						OnObjectiveFailed.SafeInvoke(this);
					RemoveObjectiveProxy();
				}
			}
		}
	}
	/// <summary>
	/// Triggers the Available so the next time it becomes false we will receive a notification.
	/// </summary>
	public void StartObjective()
	{
		Available = true;
	}

	/// <summary>
	/// Stop the reaction on the OnObjectiveFailed event
	/// </summary>
	public void StopObjective()
	{
		Available = false;
	}


	public bool Fulfilled
	{
		get { return fulfilled; }

		set
		{
			if (fulfilled == value) //nothing to change
				return;

			// This must be set before StopObjective below so that turning unavailable does not
			// raise OnObjectiveFailed.
			fulfilled = value; //but probably available should be false

			if (fulfilled)
            {
                // Needs a scene object named "GameSystem" with a PlayerStats component. It is
                // looked up again on every fulfilment.
                gameSystem = GameObject.Find("GameSystem");
                gameSystem.GetComponent<PlayerStats>().Cash += 1000; //for now all objectives are 1000 cash
				OnObjectiveFulfilled.SafeInvoke(this);
                
                
                StopObjective();
			}
			else
				OnObjectiveUnfulfilled.SafeInvoke(this);
		}
	}
	#endregion


	void CreateObjectiveProxy()
	{
		// Any earlier proxy is destroyed first, so each objective keeps at most one.
		if (currentObjectiveProxy != null) //we dont want to have duplicates of the proxy or memory leaks
			RemoveObjectiveProxy();

		currentObjectiveProxy = UnityEngine.Object.Instantiate(objectiveProxyPrefab);
		// The proxy is parented under the current level's hierarchy, and it needs a level to be
		// loaded.
		currentObjectiveProxy.transform.parent = VR_GameSystem.Inst.levelLoader.CurrentLevel.transform;
		currentObjectiveProxy.objective = this;
		currentObjectiveProxy.EnableProxy(true);
	}

	void RemoveObjectiveProxy()
	{
		if (currentObjectiveProxy != null)
		{
			UnityEngine.Object.Destroy(currentObjectiveProxy.gameObject);
		}
	}
}
