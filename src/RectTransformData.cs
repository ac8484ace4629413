using UnityEngine;

/// <summary>
/// A stored position and size of a RectTransform.
/// </summary>
[System.Serializable]
public class RectTransformData {

    /// <summary>
    /// Holds only anchoredPosition and sizeDelta; anchors and pivot are not part of it.
    /// </summary>
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
}
