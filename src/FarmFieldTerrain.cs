using UnityEngine;

/// <summary>
/// The splatmap of a field (green where it is plowed) and its size in metres. Its transform is the field's corner.
/// </summary>
public class FarmFieldTerrain : MonoBehaviour {

    public Texture2D splatmap;
    public float terrainWidth = 40.0f;
    public float terrainHeight = 40.0f;

    public int SplatmapWidth
    {
        get { return splatmap.width; }
    }

    public int SplatmapHeight
    {
        get { return splatmap.height; }
    }

    public float TerrainWidth
    {
        get { return terrainWidth; }
    }

    public float TerrainHeight
    {
        get { return terrainHeight; }
    }

    public Color[] GetSplatmap(int x, int y, int w, int h)
    {
        return splatmap.GetPixels(x, y, w, h);
    }

    public void SetSplatmap(int x, int y, int w, int h, Color color)
    {
        Color[] colors = new Color[w * h];
        for (int i = 0; i < colors.Length; i++)
            colors[i] = color;

        splatmap.SetPixels(x, y, w, h, colors);
    }

    public void ApplySplatmapChanges()
    {
        splatmap.Apply();
    }
}
