/*
 * Sets up the shop each time it is shown. On the first enable it links every row to this panel. It
 * then hides all buttons, and if the player tows a trailer it records that vehicle, shows its
 * cargo count and refreshes the rows. Otherwise it shows a localized message from the language
 * grid.
 */
using UnityEngine;
using VR.Events;

public class ShopPanel : MonoBehaviour {

    [SerializeField]
    private ShopItemPanel[] shopItems;
    [SerializeField]
    private UnityEngine.UI.Text trailerText;
    [HideInInspector]
    public VR_GameSystem gs;
    [HideInInspector]
    public Vehicle vehicle;
    
    public GameObject languageSystem;

    private void OnEnable()
    {
        // gs is null only before the first enable, so rows are linked once.
        if (gs == null)
        {
            gs = VR_GameSystem.Inst;
            for (int i = 0; i < shopItems.Length; i++)
            {
                shopItems[i].owner = this;
            }
        }
        // Hides all buttons first, so they stay hidden when no trailer is attached and Refresh is
        // skipped.
        Init();
        if (gs.Player.attachmentSlot == null)
            trailerText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69];
        else if (gs.Player.attachmentSlot.Attached != null)
        {
            trailerText.text = "Cargo: " + (8 - gs.Player.attachmentSlot.Attached.vehicle.objectCarrier.FreeSlots) + "/8";
            vehicle = gs.Player.attachmentSlot.Attached.vehicle;
            Refresh();
        }
        else
            trailerText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 69];
    }

    /// <summary>
    /// Dropping the vehicle means the next OnEnable decides afresh which trailer, if any, the rows
    /// act on.
    /// </summary>
    private void OnDisable()
    {
        vehicle = null;
    }

    public void Init()
    {
        for (int i = 0; i < shopItems.Length; i++)
            shopItems[i].Init();
    }

    public void Refresh()
    {
        for (int i = 0; i < shopItems.Length; i++)
            shopItems[i].Refresh();
    }
}
