/*
 * Lets the player plant cattle on a spot, with the button usable only while the player is near.
 */
using UnityEngine;
using UnityEngine.UI;

public class CattleSpotPlantUI : MonoBehaviour {

    [HideInInspector]
    public CattleArea cattleArea;
    [HideInInspector]
    public CattleSpot cattleSpot;

    [SerializeField]
    private UnityEngine.UI.Button button;

    [Tooltip("Enable distance in meters to player vehicle to enable the button.")]
    [SerializeField]
    private float enableDistance = 5f;

    public void PlantCattle() {
        cattleArea.PlantCattle(cattleSpot);
        GetComponent<AudioSource>().Play();
    }

    public void OnEnable() {
        InvokeRepeating("CheckDistanceToPlayer", 0f, 0.4f);
    }

    /// <summary>
    /// Distance is measured on the ground plane only, so height is ignored. Offsets of 3 on x and 4
    /// on z give 5, which with the default of 5 disables the button, because only strictly smaller
    /// distances enable it.
    /// </summary>
    private void CheckDistanceToPlayer() {
        Vector3 a = VR_GameSystem.Inst.Player.transform.position;
        Vector3 b = this.transform.position;
        float dist = new Vector2(b.x - a.x, b.z - a.z).magnitude;

        if (dist >= enableDistance) {
            button.interactable = false;
        }
        else {
            button.interactable = true;
        }
    }

    public void OnDisable() {
        CancelInvoke();
    }
}
