using UnityEngine;

/// <summary>
/// The farm chosen in the menu: it becomes the current farm and its scene the one to load.
/// </summary>
public class FarmWindow : MonoBehaviour
{
	public void SetFarm(int farm)
	{
		VR_GameSystem gs = VR_GameSystem.Inst;
		gs.missions.currentFarm = farm;
		gs.levelLoader.SetSceneToLoad(gs.missions.GetFarm(farm).sceneName);
	}
}
