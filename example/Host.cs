/*
 * Drives the game from text commands and reports each result as a string. Start builds the scenes
 * and runs one frame; after that, Do parses a line and either waits, drives the player's vehicle,
 * or acts on a GameObject found by path. Time passes only through Engine.Frame calls of FrameTime:
 * wait runs a counted batch of them, drive runs one per movement step, and click, tap, enter and
 * leave run one after acting. Targets are looked up anew on every call with GameObject.Find, so
 * only active objects can be reached, and Path names objects in show's listings.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game and turns typed commands into the player's input, running frames of 0.02 s.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;
    const float DriveSpeed = 10f;

    public static void Start()
    {
        Scenes.Build();
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The frame count is the rounded ratio of seconds to FrameTime, so 1 s runs 50 frames and
        // 0.5 s runs 25, while 0.005 s rounds to 0 and runs none.
        for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>Does one command and says what it did.</summary>
    public static string Do(string line)
    {
        // Splitting on any whitespace with empties dropped makes words[1] the first argument
        // however the line is spaced.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string path = words.Length > 1 ? words[1] : null;
        GameObject target = path == null ? null : GameObject.Find(path);
        switch (words[0])
        {
            case "wait":
                // Numbers also requires the word to exist, so a bare wait is rejected here before
                // Number could throw.
                if (!Numbers(words, 1)) return "wait takes SECONDS";
                Wait(Number(path));
                return "waited " + path + " s";
            case "drive":
                if (!Numbers(words, 2)) return "drive takes X Z";
                return Drive(Number(words[1]), Number(words[2]));
        }
        if (!new[] { "show", "click", "tap", "enter", "leave" }.Contains(words[0])) return "unknown command: " + words[0];
        // A path that finds nothing fails every command, and a missing path fails every command
        // but show, which falls back to the GUI root.
        if (target == null && (path != null || words[0] != "show")) return "nothing active at " + path;
        if (words[0] == "show") return Show(target ?? GameObject.Find("GUI"));
        string done = null;
        switch (words[0])
        {
            case "click":
                Button button = target.GetComponent<Button>();
                if (button == null) return "no button at " + path;
                if (!button.interactable) return path + " is not interactable";
                button.onClick.Invoke();
                done = "clicked " + path;
                break;
            case "tap":
                target.SendMessage("OnMouseDown");
                done = "tapped " + path;
                break;
            case "enter":
            case "leave":
                // Without a third word, the player's vehicle is the one entering or leaving.
                GameObject who = words.Length > 2 ? GameObject.Find(words[2]) : VR_GameSystem.Inst.Player?.gameObject;
                if (who == null) return words.Length > 2 ? "nothing active at " + words[2] : "no vehicle yet";
                target.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", who.GetComponent<Collider>());
                done = who.name + (words[0] == "enter" ? " entered " : " left ") + path;
                break;
        }
        // This single frame lets the effect land before the caller reads state; show and every
        // early return run no frame.
        Engine.Frame(FrameTime);
        return done;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Whether the command's next n words are numbers.</summary>
    static bool Numbers(string[] words, int n)
    {
        float x;
        // Only the n words after the command are checked, and any extra words are ignored.
        return words.Length > n && words.Skip(1).Take(n).All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out x));
    }

    /// <summary>Drives the player's vehicle, and what it tows, to X,Z at DriveSpeed.</summary>
    static string Drive(float x, float z)
    {
        Vehicle player = VR_GameSystem.Inst.Player;
        if (player == null) return "no vehicle yet";
        Attachment towed = player.attachmentSlot.Attached;
        // The goal keeps the current height, so only X and Z change.
        Vector3 goal = new Vector3(x, player.transform.position.y, z);
        while ((goal - player.transform.position).magnitude > 0.001f)
        {
            Vector3 step = goal - player.transform.position;
            // Each frame moves at most DriveSpeed times FrameTime, 0.2 units, so driving 1 unit
            // takes about 5 frames; the last step is just the remaining distance.
            if (step.magnitude > DriveSpeed * FrameTime) step = step * (DriveSpeed * FrameTime / step.magnitude);
            player.transform.position = player.transform.position + step;
            // The towed vehicle gets the same step, so it keeps its offset from the player.
            if (towed != null) towed.vehicle.transform.position = towed.vehicle.transform.position + step;
            Engine.Frame(FrameTime);
        }
        return "drove to " + player.transform.position + ", fuel " + player.vehicleMovement.Fuel.ToString("0.#", CultureInfo.InvariantCulture);
    }

    /// <summary>Each active Text, Slider and Button under the object.</summary>
    static string Show(GameObject root)
    {
        StringBuilder sb = new StringBuilder();
        // Each matching component adds its own line, so an object holding both a Text and a Button
        // is listed twice.
        foreach (Component c in root.GetComponentsInChildren<Component>())
        {
            string path = Path(c.transform);
            if (c is Text) sb.AppendLine(path + ": \"" + ((Text)c).text + "\"");
            if (c is Slider) sb.AppendLine(path + ": slider " + ((Slider)c).value.ToString("0.00", CultureInfo.InvariantCulture));
            if (c is Button) sb.AppendLine(path + ": button" + (((Button)c).interactable ? "" : " (not interactable)"));
        }
        return sb.Length == 0 ? "nothing shown under " + Path(root.transform) : sb.ToString().TrimEnd();
    }

    public static string Path(Transform t)
    {
        // Recursing up to the root builds names such as GUI/HUD/Cash.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
