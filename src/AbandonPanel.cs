/*
 * Ends the current level through the game system's level loader.
 */
using UnityEngine;

public class AbandonPanel : MonoBehaviour {
    public void AbandonMission() {
        VR_GameSystem.Inst.levelLoader.EndLevel();
    }
}
