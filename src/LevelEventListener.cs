/*
 * Exposes inspector-assignable events for level start, end and load.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelEventListener : MonoBehaviour {

	LevelLoader loader;

	public UnityEvent OnLevelStart;
	public UnityEvent OnLevelEnd;
	public UnityEvent OnLevelLoad;
}
