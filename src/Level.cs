/*
 * Registers with the level loader on Start, and the loader later calls ActivateLevel to enable the
 * level root.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	[Tooltip ("The level gameobject which should be enabled after loading the scene.")]
	[SerializeField]
	GameObject levelGameObject;

	void Start () {
		VR_GameSystem.Inst.levelLoader.CurrentLevel = this;
	}

	public void ActivateLevel () {
		levelGameObject.SetActive (true);
	}
}
