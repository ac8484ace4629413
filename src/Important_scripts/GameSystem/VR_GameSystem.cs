/*
 * Persistent singleton that survives scene loads and gathers the sibling components other scripts
 * reach through Inst: stats, level loader, missions and audio. Awake fills Inst and these
 * references, so code that uses them must run after it. Start then loads the saved stats. Player
 * looks up the Player-tagged object's Vehicle on first use and caches it until that object is
 * destroyed, when the null check finds it again.
 */
using UnityEngine;

/// <summary>
/// The start class: the persistent object that holds the game's systems.
/// </summary>
public class VR_GameSystem : MonoBehaviour
{
    public static VR_GameSystem Inst;

    [HideInInspector]
    public PlayerStats stats;
    [HideInInspector]
    public LevelLoader levelLoader;
    [HideInInspector]
    public MissionSystem missions;
    [HideInInspector]
    public VR_Audio Audio;
    public VR_GameGUI Gui;
    [HideInInspector]
    public VR_GameContents GC;
    public VR_GameEvents Events;
    public string currentSlot;

    private Vehicle player;

    /// <summary>
    /// The vehicle on the object tagged Player.
    /// </summary>
    public Vehicle Player
    {
        get
        {
            if (player == null)
            {
                GameObject playerObject = GameObject.FindGameObjectWithTag(GameObjectTags.Player);
                if (playerObject != null)
                    player = playerObject.GetComponent<Vehicle>();
            }
            return player;
        }
    }

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);

        stats = GetComponent<PlayerStats>();
        levelLoader = GetComponent<LevelLoader>();
        missions = GetComponent<MissionSystem>();
        Audio = GetComponent<VR_Audio>();
    }

    void Start()
    {
        stats.LoadStats();
    }
}
