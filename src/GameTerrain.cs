using UnityEngine;

/// <summary>
/// The game's terrain: reads and edits the detail layers (grain, weed) of a Unity Terrain in world coordinates.
/// </summary>
public class GameTerrain : MonoBehaviour {

    public Terrain terrain;
    public int detailIDGrain = 0;
    public int detailIDWeed = 1;

    /// <summary>
    /// The share (0..1) of the detail cells in the world area that hold the detail, stepping over skip cells.
    /// </summary>
    public float GetDetail(int detailID, int skip, float x1, float z1, float x2, float z2)
    {
        int xMin, zMin, w, h;
        if (!ToDetailArea(x1, z1, x2, z2, out xMin, out zMin, out w, out h))
            return 0.0f;

        // GetDetailLayer returns cells indexed [z, x], with rows along height, hence the index
        // order below.
        int[,] cells = terrain.terrainData.GetDetailLayer(xMin, zMin, w, h, detailID);
        int found = 0;
        int checkedCells = 0;
        // Steps skip + 1 cells each way, so skip 1 reads every second cell in each direction. skip
        // must be 0 or more or the loop never advances.
        for (int z = 0; z < h; z += skip + 1)
        {
            for (int x = 0; x < w; x += skip + 1)
            {
                checkedCells++;
                if (cells[z, x] > 0)
                    found++;
            }
        }

        // checkedCells is at least 1 because ToDetailArea only passes positive w and h.
        return (float)found / checkedCells;
    }

    public float GetDetail(int detailID, int skip, Rect rect)
    {
        // The Rect's y axis is used as world z.
        return GetDetail(detailID, skip, rect.xMin, rect.yMin, rect.xMax, rect.yMax);
    }

    /// <summary>
    /// Sets the detail cells in the world area to the value.
    /// </summary>
    public void EditDetail(int detailID, int value, float x1, float z1, float x2, float z2)
    {
        int xMin, zMin, w, h;
        if (!ToDetailArea(x1, z1, x2, z2, out xMin, out zMin, out w, out h))
            return;

        // Uses the same [z, x] layout as GetDetailLayer.
        int[,] cells = new int[h, w];
        for (int z = 0; z < h; z++)
            for (int x = 0; x < w; x++)
                cells[z, x] = value;

        terrain.terrainData.SetDetailLayer(xMin, zMin, detailID, cells);
    }

    public void EditDetail(int detailID, int value, Rect rect)
    {
        EditDetail(detailID, value, rect.xMin, rect.yMin, rect.xMax, rect.yMax);
    }

    private bool ToDetailArea(float x1, float z1, float x2, float z2, out int xMin, out int zMin, out int w, out int h)
    {
        TerrainData data = terrain.terrainData;
        Vector3 origin = terrain.transform.position;

        // Converts world to detail cells, e.g. on a 1000 m terrain with detailWidth 1024, x 500 m
        // from the origin maps to cell 512. Clamping trims areas that run past the edge.
        xMin = Mathf.Clamp((int)((x1 - origin.x) / data.size.x * data.detailWidth), 0, data.detailWidth);
        zMin = Mathf.Clamp((int)((z1 - origin.z) / data.size.z * data.detailHeight), 0, data.detailHeight);
        w = Mathf.Clamp((int)((x2 - origin.x) / data.size.x * data.detailWidth), 0, data.detailWidth) - xMin;
        h = Mathf.Clamp((int)((z2 - origin.z) / data.size.z * data.detailHeight), 0, data.detailHeight) - zMin;

        // False for an empty, reversed or fully off-terrain area; callers then return 0 or edit
        // nothing.
        return w > 0 && h > 0;
    }
}
