using UnityEngine;

/// <summary>
/// The tree areas of a level.
/// </summary>
public class TreeContents : MonoBehaviour {

    /// <summary>
    /// Only holds references; nothing in this class reads or fills them.
    /// </summary>
    public TreeArea[] treeAreas;
}
