using UnityEngine;

/// <summary>
/// An item of the game that can be carried, stored, bought and sold.
/// </summary>
public class DynamicObject : MonoBehaviour {

	/// <summary>
	/// Unity serializes enums as ints, so new values go at the end to keep existing assignments.
	/// </summary>
	public enum DynamicObjectType {
		DOT_WHEAT_SEEDS,
		DOT_WHEAT_HAY,
		DOT_FLOUR,
		DOT_MILK,
		DOT_FERTILIZER,
		DOT_COW,
		DOT_ADULT_COW
	}

	public DynamicObjectType type;
	public ObjectForPickup ofp;
	public Sprite itemSprite;
}
