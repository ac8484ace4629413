using UnityEngine;

/// <summary>
/// Reads the language file: a row a line, a column a comma-separated cell.
/// </summary>
public class CSVReader : MonoBehaviour
{
    public TextAsset csvFile;

    /// <summary>
    /// The cells as [column, row].
    /// </summary>
    public string[,] grid;

    void Awake()
    {
        string[] lines = csvFile.text.Replace("\r", "").Split('\n');
        int columns = 0;
        foreach (string line in lines)
            columns = Mathf.Max(columns, line.Split(',').Length);

        grid = new string[columns, lines.Length];
        for (int row = 0; row < lines.Length; row++)
        {
            string[] cells = lines[row].Split(',');
            for (int column = 0; column < columns; column++)
                grid[column, row] = column < cells.Length ? cells[column] : string.Empty;
        }
    }
}
