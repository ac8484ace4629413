using UnityEngine;

/// <summary>
/// The part of a DynamicObject that rides in an ObjectCarrier or lies free on the ground.
/// </summary>
public class ObjectForPickup : MonoBehaviour {

	public DynamicObject owner;

	private bool loaded;

	public void SetLoaded () {
		loaded = true;
	}

	public void SetUnloaded () {
		loaded = false;
	}

	/// <summary>
	/// The item is used up.
	/// </summary>
	public void Use () {
		Destroy (gameObject);
	}

	void OnMouseDown () {
		// Clicks load only items lying free; items already loaded ignore the click.
		if (!loaded)
			GameOperator.PlayerLoadItem (owner, GameOperator.GetObjectCarrier ());
	}
}
