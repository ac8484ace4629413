using UnityEngine;

/// <summary>
/// Holds the mission farms, starts the current farm's mission when the level starts and stops it when the level ends.
/// </summary>
public class MissionSystem : MonoBehaviour
{
	public enum MissionSoundType
	{
		MST_OBJECTIVE_DONE,
		MST_OBJECTIVE_FAILED,
		MST_MISSION_DONE
	}

	public MissionFarm[] farms;
	public QuestPanel questPanel;

	public AudioClip objectiveDoneSound;
	public AudioClip objectiveFailedSound;
	public AudioClip missionDoneSound;

	[HideInInspector]
	public int currentFarm;

	private Mission currentMission;
	private VR_GameSystem gs;

	public int FarmsAmount
	{
		get { return farms.Length; }
	}

	void Start()
	{
		gs = VR_GameSystem.Inst;

		foreach (var farm in farms)
			farm.LoadMissionsStatus();

		gs.levelLoader.OnLevelStart.AddListener(StartMission);
		gs.levelLoader.OnLevelEnd.AddListener(StopMission);
	}

	public MissionFarm GetFarm(int id)
	{
		return farms[id];
	}

	public void PlaySound(MissionSoundType type)
	{
		switch (type)
		{
			case MissionSoundType.MST_OBJECTIVE_DONE:
				gs.Audio.Play(objectiveDoneSound);
				break;
			case MissionSoundType.MST_OBJECTIVE_FAILED:
				gs.Audio.Play(objectiveFailedSound);
				break;
			case MissionSoundType.MST_MISSION_DONE:
				gs.Audio.Play(missionDoneSound);
				break;
		}
	}

	/// <summary>
	/// Starts the current farm's mission number stats.misjaStart and shows it on the quest panel.
	/// </summary>
	public void StartMission()
	{
		currentMission = GetFarm(currentFarm).GetMission(gs.stats.misjaStart);
		if (currentMission == null)
			return;

		currentMission.onMissionDone.AddListener(OnMissionDone);
		currentMission.StartMission();
		questPanel.Show(currentMission);
	}

	public void StopMission()
	{
		if (currentMission == null)
			return;

		currentMission.onMissionDone.RemoveListener(OnMissionDone);
		currentMission.StopMission();
		currentMission = null;
	}

	void OnMissionDone(Mission mission)
	{
		gs.stats.UstawKolejnaMisje();
		gs.stats.SaveStats();
	}
}
