/*
 * Unity component whose enable and disable callbacks have empty bodies and which holds no state.
 */
using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour {
	
	void OnEnable () {
	}

	void OnDisable () { 

	}
}
