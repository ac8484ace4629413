// Stand-in for Unity's physics components, as data only: no simulation. The host delivers
// OnTriggerEnter / OnTriggerExit and OnMouseDown as messages.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The size is scaled but not rotated, so a turned box gives a box of the same size;
        /// Unity's bounds enclose the rotated box.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public void WakeUp() { }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public struct SoftJointLimit { public float limit; }

    public class ConfigurableJoint : Component
    {
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 anchor, connectedAnchor;
        public ConfigurableJointMotion xMotion, yMotion, zMotion, angularYMotion;
        public SoftJointLimit angularYLimit;
        public Rigidbody connectedBody;
    }
}
