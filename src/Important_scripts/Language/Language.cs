using UnityEngine;

/// <summary>
/// The language in use: its column in the language file, and the rows of the missions' titles.
/// </summary>
public class Language : MonoBehaviour
{
    public int languageCode;

    /// <summary>
    /// Each mission's title row; its objectives' descriptions follow it (see Mission.Tlumacz).
    /// </summary>
    public int[] wierszeTytulowMisji;
}
