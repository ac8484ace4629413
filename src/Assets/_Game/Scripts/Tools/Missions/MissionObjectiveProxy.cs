using UnityEngine;


/// <summary>
/// MissionObjectiveProxy is just a component that helps to interact with the objective 
/// when the player is actualy in the scene.
///
/// The objective proxy is an ACTUAL in-game visual component not the one that's only visible on the
/// UI
/// </summary>
public class MissionObjectiveProxy : MonoBehaviour
{
    #region Vars
    [HideInInspector]
    public MissionObjective objective;

    public GameObject content;
    #endregion

    /// <summary>
    /// When Mission Objective is in an Available state it will create Mission Objective Proxy
    /// gameobject from proxy prefab and add that component to the gamobject.
    /// Requires the proxy prefab to already have a MissionObjectiveProxy component attached
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void EnableProxy (bool value)
	{
		content.SetActive(value);
	}

	public void OnTriggerEnter(Collider col)
	{
		if (col.attachedRigidbody != null && col.attachedRigidbody.CompareTag(GameObjectTags.Player))
			objective.Fulfilled = true;
	}
}
