namespace VR.Events
{
    /// <summary>
    /// What ObjectCarrier's onLoadEvent / onUnloadEvent hand on: the slot, the carrier and the object.
    /// </summary>
    public class ObjectEventInfo
    {
        public ObjectSlot slot;
        public ObjectCarrier carrier;
        public ObjectForPickup obj;

        public ObjectEventInfo(ObjectSlot slotObj, ObjectCarrier carrierObj, ObjectForPickup pickupObj)
        {
            slot = slotObj;
            carrier = carrierObj;
            obj = pickupObj;
        }
    }
}
