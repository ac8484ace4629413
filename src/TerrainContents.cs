using UnityEngine;

/// <summary>
/// The terrain of a level.
/// </summary>
public class TerrainContents : MonoBehaviour {

    public GameTerrain terrain;
}
