/*
 * Adds each positive harvested amount to separate crop and hay running totals, and when a total
 * reaches its threshold, spawns the matching shed item at the target transform and raises
 * OnObjectHaversted with it. Each such harvest also starts a one-second particle burst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VR.Events;

public class FarmFieldHaverster : MonoBehaviour {

    public FarmFieldWorker worker;
    public Transform cropsAppearTarget;
    public ParticleSystem cropsParticles;

    [Tooltip("Harvested amount of crops (cumulative value) that need to meet to collect and create prefab of the crops.")]
    public float cropsAppearValue = 8.0f;
    [Tooltip("Harvested amount of hay (cumulative value) that need to meet to collect and create prefab of the hay.")]
    public float hayAppearValue = 8.0f;

    private float currentCropsValue;
    private float currentHayValue;

    [HideInInspector]
    public DynamicObjectEvent OnObjectHaversted;

    private VR_GameSystem gs;
    private bool showingParticles;

    private IEnumerator ShowParticles()
    {
        // A call that arrives during a running burst ends at once, so bursts never overlap or
        // extend.
        if(!showingParticles)
        {
            showingParticles = true;

            cropsParticles.emissionRate = 20.0f;

            yield return new WaitForSeconds(1.0f);

            cropsParticles.emissionRate = 0.0f;
            showingParticles = false;
        }
    }

    private void OnHaverst(float value)
    {
        // Zero or negative amounts are ignored entirely, with no particles and no change to the
        // totals.
        if(value > 0.0f)
        {
            StartCoroutine(ShowParticles());

            currentCropsValue += value;
            currentHayValue += value;

            if(currentCropsValue >= cropsAppearValue)
            {
                // Subtracting keeps the surplus: with threshold 8, a total of 7 plus 3 gives 10,
                // spawns one item and leaves 2. At most one item spawns per call.
                currentCropsValue -= cropsAppearValue;

                DynamicObject obj = GameOperator.SpawnItemOnWorld(VR_GameSystem.Inst.GC.shed.GetItemPrefab(DynamicObject.DynamicObjectType.DOT_WHEAT_SEEDS), cropsAppearTarget);
                OnObjectHaversted.SafeInvoke(obj);
            }

            // Both totals receive the same amount, so with equal thresholds hay and seeds spawn on
            // the same call.
            if(currentHayValue >= hayAppearValue)
            {
                currentHayValue -= hayAppearValue;

                DynamicObject obj = GameOperator.SpawnItemOnWorld(VR_GameSystem.Inst.GC.shed.GetItemPrefab(DynamicObject.DynamicObjectType.DOT_WHEAT_HAY), cropsAppearTarget);
                OnObjectHaversted.SafeInvoke(obj);
            }
        }
    }
}
