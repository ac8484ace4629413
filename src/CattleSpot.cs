using UnityEngine;

/// <summary>
/// A place in a CattleArea where one animal can stand.
/// </summary>
public class CattleSpot : MonoBehaviour {

    [HideInInspector]
    public CattleArea owner;
    /// <summary>
    /// Null while the spot is empty; CattleArea counts and plants by this field.
    /// </summary>
    [HideInInspector]
    public GameCattle cattle;
    public CattleSpotPlantUI plantUI;
}
