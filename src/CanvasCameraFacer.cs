using UnityEngine;

/// <summary>
/// Turns its canvas to face the target.
/// </summary>
public class CanvasCameraFacer : MonoBehaviour {

    public Transform target;

    private void LateUpdate() {
        if (target == null) {
            return;
        }
        Vector3 direction = target.position - transform.position;
        // Turns on the yaw axis only, so the canvas stays upright; Atan2(x, z) gives 0 degrees for
        // a target straight along +z.
        transform.eulerAngles = new Vector3(0f, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0f);
    }
}
