using UnityEngine;

/// <summary>
/// The contents of a level scene, handed to the game system when the level loads.
/// </summary>
public class VR_GameContents : MonoBehaviour
{
    public TerrainContents terrain;
    public ShedStorage shed;
    public CattleContents cattleContents;
    public TreeContents treeContents;

    void Awake()
    {
        VR_GameSystem.Inst.GC = this;
    }
}
