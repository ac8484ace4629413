/*
 * Copies anchoredPosition and sizeDelta between a RectTransform and a RectTransformData, so a
 * layout can be saved and restored later.
 */
using UnityEngine;

/// <summary>
/// Stores and restores a RectTransform's position and size (RectTransformData).
/// </summary>
public static class RectTransformExtensions {

    public static void SetData(this RectTransform rectTransform, RectTransformData data) {
        rectTransform.anchoredPosition = data.anchoredPosition;
        rectTransform.sizeDelta = data.sizeDelta;
    }

    public static RectTransformData GetData(this RectTransform rectTransform) {
        // Each call returns a new object holding Vector2 values, so later moves of the transform
        // leave it unchanged.
        RectTransformData data = new RectTransformData();
        data.anchoredPosition = rectTransform.anchoredPosition;
        data.sizeDelta = rectTransform.sizeDelta;
        return data;
    }
}
