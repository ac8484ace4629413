using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from a fresh world and a new save, as the example does, and plays typed commands.
/// </summary>
public static class Play
{
    public static VR_GameSystem Start(bool newSave = true)
    {
        // Tests share this file and VR_GameSystem.Inst, hence no parallel runs; deleting the file
        // starts a new save.
        if (newSave) File.Delete("PlayerPrefs.txt");
        Host.Start();
        return VR_GameSystem.Inst;
    }

    /// <summary>Starts the game and the farm level, with the tractor at the start.</summary>
    public static VR_GameSystem Level(bool newSave = true)
    {
        Start(newSave);
        Do("wait 2", "click GUI/Menu/Play", "wait 1");
        return VR_GameSystem.Inst;
    }

    public static string Do(params string[] commands)
    {
        string said = "";
        // Only the reply to the last command is returned.
        foreach (string command in commands) said = Host.Do(command);
        return said;
    }

    /// <summary>Hitches the vehicle standing behind the tractor.</summary>
    public static Vehicle Hitch(string vehicle)
    {
        Do("enter Level/World/Tractor/Hook " + vehicle, "click GUI/HUD/VehiclePanel/AttachmentPanel/Attach");
        return Get<Vehicle>(vehicle);
    }

    /// <summary>
    /// GameObject.Find gives null for inactive or missing objects, so Get then throws and Shown
    /// returns false.
    /// </summary>
    public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    public static string Text(string path) { return Get<Text>(path).text; }
    public static bool Shown(string path) { return GameObject.Find(path) != null; }
}
