/*
 * Tags a scene object with a category: apple crate or unknown.
 */
using UnityEngine;

public class MissionObject : MonoBehaviour
{

	public enum MissionObjectType
	{
		MOT_APPLE_CRATE=0,
		MOT_UNKNOWN
	}

	public MissionObjectType type;
}
