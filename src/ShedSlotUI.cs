using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shed panel for one of the shed's slots.
/// </summary>
public class ShedSlotUI : MonoBehaviour {

    public DynamicObject.DynamicObjectType type;
    public Text nameText;
    public Text amountText;
    public Image icon;

    private ShedSlot slot;

    private void OnEnable() {
        ShedStorage shed = VR_GameSystem.Inst.GC.shed;
        // The shed needs a slot of this type, because GetItemSlot returns null otherwise.
        slot = shed.GetItemSlot(type);
        icon.sprite = shed.GetItemIcon(type);
        // Added here and removed in OnDisable, so a hidden row never gets updates.
        slot.OnAmountChange.AddListener(UpdateUI);
        // Fills the row at once instead of waiting for the first amount change.
        UpdateUI();
    }

    private void OnDisable() {
        if (slot != null) {
            slot.OnAmountChange.RemoveListener(UpdateUI);
        }
    }

    private void UpdateUI() {
        nameText.text = slot.name;
        amountText.text = slot.Amount + " / " + slot.max + " " + slot.unit;
    }

    /// <summary>
    /// Takes one item out of the shed into the trailer, else into the tool.
    /// </summary>
    public void Take() {
        slot.Remove();
    }
}
