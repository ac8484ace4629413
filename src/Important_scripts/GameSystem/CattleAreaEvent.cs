/*
 * A serializable UnityEvent that hands a CattleArea to its listeners.
 */
using System;
using UnityEngine.Events;

namespace VR.Events
{
    [Serializable]
    public class CattleAreaEvent : UnityEvent<CattleArea> { }
}
