using UnityEngine;

/// <summary>
/// The cattle areas of a level.
/// </summary>
public class CattleContents : MonoBehaviour {

    public CattleArea[] cattleAreas;

    /// <summary>
    /// The area whose bounds hold the player's vehicle, else null.
    /// </summary>
    public CattleArea GetCattleAreaContainingPlayer() {
        // Each area needs a BoxCollider. The first area whose bounds contain the player wins, so
        // overlapping areas favour the earlier entry.
        Vector3 playerPosition = VR_GameSystem.Inst.Player.transform.position;
        foreach (CattleArea area in cattleAreas) {
            if (area.GetComponent<BoxCollider>().bounds.Contains(playerPosition)) {
                return area;
            }
        }
        return null;
    }
}
