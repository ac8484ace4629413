using UnityEngine;

/// <summary>
/// An area with spots where trees are planted.
/// </summary>
public class TreeArea : MonoBehaviour {

    public Transform[] spots;
    public GameObject treePrefab;

    /// <summary>
    /// Plants a tree on the first free spot now.
    /// </summary>
    public void ForcePlantTree() {
        // With every spot taken, nothing is planted.
        foreach (Transform spot in spots) {
            if (spot.childCount == 0) {
                GameObject tree = Instantiate(treePrefab, spot.position, spot.rotation);
                // Parenting marks this spot taken for later calls.
                tree.transform.parent = spot;
                return;
            }
        }
    }
}
