using System;
using VR.Events;

/// <summary>
/// The game-wide events that the GUI listens to.
/// </summary>
[Serializable]
public class VR_GameEvents
{
    public FarmFieldEvent OnPlayerEnterFarm;
    public FarmFieldEvent OnPlayerLeaveFarm;
    public IntEvent OnCashChange;
    public FloatEvent OnFuelChange;
    public DynamicObjectEvent OnObjectPurchase;
    public DynamicObjectEvent OnObjectSell;
    public CattleAreaEvent OnPlayerEnterCattleArea;
    public CattleAreaEvent OnPlayerLeaveCattleArea;
}
