using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a mission on the HUD: one MissionObjectiveUI row per objective.
/// </summary>
public class QuestPanel : MonoBehaviour
{
	public Transform content;
	public MissionObjectiveUI objectiveUIPrefab;

	private List<MissionObjectiveUI> rows = new List<MissionObjectiveUI>();

	public void Show(Mission mission)
	{
		foreach (var row in rows)
			Destroy(row.gameObject);
		rows.Clear();

		foreach (var objective in mission.objectives)
		{
			MissionObjectiveUI row = Instantiate(objectiveUIPrefab);
			row.transform.SetParent(content, false);
			row.Objective = objective;
			rows.Add(row);
		}
	}
}
