/*
 * Tracks one field's condition in two ways. A timer advances resource levels held in a node, and
 * coroutines sample the terrain to measure plowed area and grain density. A tractor or combine
 * entering a trigger collider becomes the registered vehicle, and Plow, SeedGrain, Trim and
 * Haverst then edit the terrain around its position. Each of those edits starts a resample
 * coroutine, so the exposed values catch up about a second later. Events report each operation,
 * and the registered vehicle's worker is linked to this field while it stays inside.
 */
using UnityEngine;
using VR.Events;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class FarmField : MonoBehaviour {

    /// <summary>
    /// Tuning values set in the inspector. The max values are both clamp ceilings and divisors in
    /// UpdateInvoke, so each must be nonzero for the normalized values to be finite.
    /// </summary>
    [System.Serializable]
    public class FarmFieldSettings
    {

        public float maxWater;
        public float maxBugs;
        public float maxFertilization;
        public float maxCrops;
        /// <summary>
        /// The use and grow ratios are amounts per unit of timeDelta, scaled each tick by the
        /// current quality.
        /// </summary>
        public float waterUseRatio;
        public float fertilizerUseRatio;
        public float bugsUseRatio;
        public float grainGrowRatio;

        [Tooltip("Amount of the cells to skip on the terrain texture resolution while checking the terrain's splatmaps. Higher value means lower CPU cost but also lower quality.")]
        public int plowSkip = 8;

        [Tooltip("Amount of the cells to skip on the terrain detail resolution while checking the detail splatmaps. Higher value means lower CPU cost but also lower quality.")]
        public int cropsSkip = 2;

        /// <summary>
        /// Serves both as the InvokeRepeating interval and as the multiplier on every rate. It is
        /// read for the interval only once, in Start.
        /// </summary>
        public float timeDelta = 1.0f;
        [Tooltip("Ratio that needs to be meet to count a parameter as 100% fulfilled.")]
        public float fulfillRatio = 0.8f;
    }

	/// <summary>
	/// Raw, unnormalized amounts of one field. Apply* and GetCrops change them directly, and
	/// UpdateInvoke consumes and grows them each tick.
	/// </summary>
	public class FarmFieldNode {

        public float fertilization;
        public float water;
        public float bugs;
        public float crops;
        public float quality;
        public float plowQuality = 1.0f;
    }

    /// <summary>
    /// Terrain whose splatmap is painted by Plow and whose green channel is averaged by
    /// UpdatePlowQuality.
    /// </summary>
    public FarmFieldTerrain farmFieldTerrain;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldPlow;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldFertilize;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldWater;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldBug;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldCrops;
    [HideInInspector]
    public FarmFieldEvent OnFarmFieldCollectCrops;

    /// <summary>
    /// Every BoxCollider on this object; UpdateCrops samples grain over each one's footprint.
    /// </summary>
    private BoxCollider[] colliders;
    /// <summary>
    /// Vehicle whose position sets every tool footprint; non-null means a vehicle is on the field.
    /// </summary>
    private Vehicle player;
    private Vehicle enteredVehicle;     //The vehicle whose entering set the player; only its leaving clears it
    [SerializeField]
    private FarmFieldSettings farmSettings = new FarmFieldSettings();
    private float weeds;
    /// <summary>
    /// Crops and plowQuality come from terrain sampling, while water, fertilization and bugs are
    /// farmNode amounts divided by their maxima.
    /// </summary>
    private float crops;
    private float water;
    private float quality;
    private float bugs;
    private float fertilization;
    private float plowQuality;

    /// <summary>
    /// While a flag is set, further calls to that coroutine exit at once, so requests made during
    /// its one-second wait are dropped rather than queued.
    /// </summary>
    private bool checkingPlowQuality = false;
    private bool checkingCrops = false;

    private VR_GameSystem gs;
    private GameTerrain gameTerrain;
    private FarmFieldNode farmNode = new FarmFieldNode();
    [HideInInspector]
    public FarmFieldEvent OnUpdateStatus;

    // Use this for initialization
    void Start () {
        gameTerrain = VR_GameSystem.Inst.GC.terrain.terrain;
        colliders = GetComponents<BoxCollider>();
        // The first tick runs after one timeDelta, then once every timeDelta.
        InvokeRepeating("UpdateInvoke", farmSettings.timeDelta, farmSettings.timeDelta);

    }

    public float Weeds
    {
        get { return weeds; }
    }

    public float Crops
    {
        get { return crops; }
    }

    public float Water
    {
        get { return water; }
    }

    public float Fertilization
    {
        get { return fertilization; }
    }

    public float Bugs
    {
        get { return bugs; }
    }

    public float Quality
    {
        get { return quality; }
    }

    public float PlowQuality
    {
        get { return plowQuality; }
    }

    /// <summary>
    /// Waits one second, then averages grain detail over every collider. Each footprint is shrunk
    /// to 96% of its size (0.48 of the size on each side of the centre), so a 10-unit collider
    /// centred at x=50 is sampled from 45.2 to 54.8.
    /// </summary>
    public IEnumerator UpdateCrops()
    {
        if (!checkingCrops)
        {
            checkingCrops = true;

            // The sample is taken after the wait, so it includes edits made during that second
            // that were themselves turned away by the flag.
            yield return new WaitForSeconds(1.0f);
            Vector3 pos;
            Vector3 detailPlane;
            crops = 0.0f;

            int i;

            for (i = 0; i < colliders.Length; i++)
            {
                pos = colliders[i].gameObject.transform.position + colliders[i].center;
                detailPlane = colliders[i].size;

                crops += gameTerrain.GetDetail(gameTerrain.detailIDGrain, farmSettings.cropsSkip, pos.x - detailPlane.x * 0.48f, pos.z - detailPlane.z * 0.48f, pos.x + detailPlane.x * 0.48f, pos.z + detailPlane.z * 0.48f);
            }
            // The loop leaves i equal to colliders.Length; the guard keeps crops at 0 instead of
            // dividing by zero when there are no colliders.
            if (i > 0)
                crops = crops / i;

            checkingCrops = false;
        }
    }

    /// <summary>
    /// Averages the green channel over the whole splatmap. Because Plow paints pure green, the
    /// result is the share of the map that has been plowed. OnFarmFieldPlow is raised only after
    /// the new value is set.
    /// </summary>
    public IEnumerator UpdatePlowQuality()
    {
        if (!checkingPlowQuality)
        {
            checkingPlowQuality = true;
            yield return new WaitForSeconds(1.0f);

            plowQuality = 0.0f;
            Color[] clrs = farmFieldTerrain.GetSplatmap(0, 0, farmFieldTerrain.SplatmapWidth, farmFieldTerrain.SplatmapHeight);

            int i;
            for (i = 0; i < clrs.Length; i++)
            {
                plowQuality += clrs[i].g;
            }
            
            plowQuality = plowQuality / clrs.Length;
            OnFarmFieldPlow.SafeInvoke(this);

            checkingPlowQuality = false;
        }
    }

    /// <summary>
    /// Sets grain detail to 1 in a 4-by-4 square around the vehicle. OnFarmFieldCrops is raised
    /// right away, before the delayed resample, so listeners still read the old Crops value.
    /// </summary>
    public void SeedGrain()
    {
        if (player != null)
        {
            Vector3 vehiclePos = player.transform.position;

            gameTerrain.EditDetail(gameTerrain.detailIDGrain, 1, vehiclePos.x - 2, vehiclePos.z - 2, vehiclePos.x + 2, vehiclePos.z + 2);
            StartCoroutine(UpdateCrops());
            OnFarmFieldCrops.SafeInvoke(this);
        }
    }

    /// <summary>
    /// Converts the vehicle position to terrain-local units and then to splatmap cells, and paints
    /// a square that extends 1.5 units on each side. With a 512-cell map over 256 units (scale 2)
    /// and local x=100, the range is 197 to 203, a width of 6 cells.
    /// </summary>
    public void Plow()
    {
        if (player != null)
        {
            float plowSize = 1.5f;

            Vector3 playerPos = (player.transform.position - farmFieldTerrain.GetComponent<Transform>().position);
            float splatmapScaleWidth = farmFieldTerrain.SplatmapWidth / farmFieldTerrain.TerrainWidth;
            float splatmapScaleHeight = farmFieldTerrain.SplatmapHeight / farmFieldTerrain.TerrainHeight;

            int xMin = (int)((playerPos.x - plowSize) * splatmapScaleWidth);
            int xMax = (int)((playerPos.x + plowSize) * splatmapScaleWidth);
            int yMin = (int)((playerPos.z - plowSize) * splatmapScaleHeight);
            int yMax = (int)((playerPos.z + plowSize) * splatmapScaleHeight);

            // Clamping keeps the rectangle inside the map. A vehicle wholly off the map collapses
            // it to zero width or height, and the checks below then return before painting.
            xMin = Mathf.Clamp(xMin, 0, farmFieldTerrain.SplatmapWidth);
            xMax = Mathf.Clamp(xMax, 0, farmFieldTerrain.SplatmapWidth);
            yMin = Mathf.Clamp(yMin, 0, farmFieldTerrain.SplatmapHeight);
            yMax = Mathf.Clamp(yMax, 0, farmFieldTerrain.SplatmapHeight);

            int w = xMax - xMin;
            int h = yMax - yMin;

            if (w <= 0)
                return;
            if (h <= 0)
                return;

            // Sets the second layer's weight to full and all the others to zero.
            farmFieldTerrain.SetSplatmap(xMin, yMin, w, h, new Color(0, 1, 0, 0));
            farmFieldTerrain.ApplySplatmapChanges();

            StartCoroutine(UpdatePlowQuality());
        }
    }

    public void WaterField()
    {
        if (player != null)
        {
        }
    } 

    public void Fertilize()
    {
        if (player != null)
        {
        }
    }

    public void Trim()
    {
        Trim(3.0f, 3.0f);
    }

    /// <summary>
    /// Width and height are half-extents. Weed and grain detail are both cleared across [x-width,
    /// x+width] by [z-height, z+height], so the default overload clears a 6-by-6 square.
    /// </summary>
    public void Trim(float width, float height)
    {
        if (player != null)
        {
            Vector3 vehiclePos = player.transform.position;

            gameTerrain.EditDetail(gameTerrain.detailIDWeed, 0, vehiclePos.x - width, vehiclePos.z - height, vehiclePos.x + width, vehiclePos.z + height);
            gameTerrain.EditDetail(gameTerrain.detailIDGrain, 0, vehiclePos.x - width, vehiclePos.z - height, vehiclePos.x + width, vehiclePos.z + height);

            StartCoroutine(UpdateCrops());
        }
    }

    /// <summary>
    /// Reads grain in a 6-by-6 square around the vehicle before clearing weeds and grain there, so
    /// the returned value is what was cut. Returns 0 when no vehicle is registered.
    /// </summary>
    public float Haverst()
    {
        if (player != null)
        {
            Vector3 vehiclePos = player.transform.position;

            Rect rect = new Rect();

            rect.xMin = vehiclePos.x - 3.0f;
            rect.xMax = vehiclePos.x + 3.0f;
            rect.yMin = vehiclePos.z - 3.0f;
            rect.yMax = vehiclePos.z + 3.0f;

            float wheatValue = gameTerrain.GetDetail(gameTerrain.detailIDGrain, 0, rect);

            gameTerrain.EditDetail(gameTerrain.detailIDWeed, 0, rect);
            gameTerrain.EditDetail(gameTerrain.detailIDGrain, 0, rect);

            StartCoroutine(UpdateCrops());

            return wheatValue;
        }

        return 0.0f;
    }

    /// <summary>
    /// Ignored while a vehicle is already registered; only tractor and combine rigidbodies count.
    /// The field is linked to the worker of the entering vehicle and to that of GameOperator's
    /// attached vehicle, so either one can reach it.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (player != null)
            return;
            
        if (col.attachedRigidbody != null)
        {
            Vehicle rigidbodyVehicle = col.attachedRigidbody.GetComponent<Vehicle>();
            if (rigidbodyVehicle != null && (rigidbodyVehicle.type == Vehicle.VehicleType.VT_TRACTOR || rigidbodyVehicle.type == Vehicle.VehicleType.VT_COMBINE_HAVERSTER))
            {
                PlayerVehicleEnter(rigidbodyVehicle);

                if (rigidbodyVehicle.farmFieldWorker != null)
                    rigidbodyVehicle.farmFieldWorker.farmField = this;

                Vehicle attachedVehicle = GameOperator.GetAttachedVehicle();
                if(attachedVehicle != null)
                {
                    if (attachedVehicle.farmFieldWorker != null)
                        attachedVehicle.farmFieldWorker.farmField = this;
                }
            }
        }
    }

    /// <summary>
    /// Only the vehicle recorded in enteredVehicle unregisters. Any other tractor or combine
    /// leaving the trigger does not clear player.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        if (player == null)
            return;

        if (col.attachedRigidbody != null)
        {
            Vehicle rigidbodyVehicle = col.attachedRigidbody.GetComponent<Vehicle>();
            if (rigidbodyVehicle != null && rigidbodyVehicle == enteredVehicle && (rigidbodyVehicle.type == Vehicle.VehicleType.VT_TRACTOR || rigidbodyVehicle.type == Vehicle.VehicleType.VT_COMBINE_HAVERSTER))
            {
                PlayerVehicleExit(rigidbodyVehicle);

                if (rigidbodyVehicle.farmFieldWorker != null)
                    rigidbodyVehicle.farmFieldWorker.farmField = null;

                Vehicle attachedVehicle = GameOperator.GetAttachedVehicle();
                if (attachedVehicle != null)
                {
                    if (attachedVehicle.farmFieldWorker != null)
                        attachedVehicle.farmFieldWorker.farmField = null;
                }
            }
        }
    }

    /// <summary>
    /// If the entering vehicle has something attached, player becomes that attached vehicle, so
    /// tool footprints follow it. enteredVehicle stays the entering vehicle so OnTriggerExit can
    /// match it. Both resamples start at once.
    /// </summary>
    public void PlayerVehicleEnter(Vehicle v)
    {
        if (player == null)
        {
            player = v;
            enteredVehicle = v;
            if(v.attachmentSlot != null && v.attachmentSlot.Attached != null)
            {
                player = v.attachmentSlot.Attached.vehicle;
            }

            VR_GameSystem.Inst.Events.OnPlayerEnterFarm.SafeInvoke(this);

            StartCoroutine(UpdatePlowQuality());
            StartCoroutine(UpdateCrops());
        }
    }

    /// <summary>
    /// Adds to the raw amount and clamps it to [0, max]. A negative amount subtracts, and the event
    /// fires even when clamping absorbed the change.
    /// </summary>
    public void ApplyWater(float amount = 1.0f)
    {
        farmNode.water += amount;
        farmNode.water = Mathf.Clamp(farmNode.water, 0.0f, farmSettings.maxWater);

        OnFarmFieldWater.SafeInvoke(this);
    }

    public void ApplyBug(float amount = 1.0f)
    {
        farmNode.bugs += amount;
        farmNode.bugs = Mathf.Clamp(farmNode.bugs, 0.0f, farmSettings.maxBugs);

        OnFarmFieldBug.SafeInvoke(this);
    }

    public void ApplyFertilizer(float amount = 1.0f)
    {
        farmNode.fertilization += amount;
        farmNode.fertilization = Mathf.Clamp(farmNode.fertilization, 0.0f, farmSettings.maxFertilization);

        OnFarmFieldFertilize.SafeInvoke(this);
    }

    /// <summary>
    /// Removes from the simulated crop amount only; the terrain grain and the Crops property are
    /// unchanged.
    /// </summary>
    public void GetCrops(float amount = 1.0f)
    {
        farmNode.crops -= amount;
        farmNode.crops = Mathf.Clamp(farmNode.crops, 0.0f, farmSettings.maxCrops);

        OnFarmFieldCollectCrops.SafeInvoke(this);
    }

    /// <summary>
    /// Clears player without checking v; enteredVehicle keeps its value until the next entry
    /// overwrites it.
    /// </summary>
    public void PlayerVehicleExit(Vehicle v)
    {
        player = null;
        VR_GameSystem.Inst.Events.OnPlayerLeaveFarm.SafeInvoke(this);
    }

    /// <summary>
    /// Quality is the sum of the three normalized values over three times fulfillRatio, clamped to
    /// [0,1]. With fulfillRatio 0.8 and water, fertilization and bugs all at 0.6, it is 1.8/2.4 =
    /// 0.75. Consumption and growth are scaled by that value.
    /// </summary>
    public void UpdateInvoke()
    {
        float fulfillValue = farmSettings.fulfillRatio * 3;
        float allFulfill = water + fertilization + bugs;
        quality = allFulfill / fulfillValue;
        quality = Mathf.Clamp(quality, 0.0f, 1.0f);

        farmNode.fertilization -= farmSettings.fertilizerUseRatio * farmSettings.timeDelta * this.quality;
        if (farmNode.fertilization < 0.0f)
            farmNode.fertilization = 0.0f;

        farmNode.bugs -= farmSettings.bugsUseRatio * farmSettings.timeDelta * this.quality;
        if (farmNode.bugs < 0.0f)
            farmNode.bugs = 0.0f;

        farmNode.water -= farmSettings.waterUseRatio * farmSettings.timeDelta * this.quality;
        if (farmNode.water < 0.0f)
            farmNode.water = 0.0f;

        farmNode.crops += farmSettings.grainGrowRatio * farmSettings.timeDelta * this.quality;
        farmNode.crops = Mathf.Clamp(farmNode.crops, 0.0f, farmSettings.maxCrops);
        
        // Normalization happens after consumption, so the next tick's quality uses these values.
        // For example, farmNode.water 6 with maxWater 10 gives water 0.6.
        fertilization = farmNode.fertilization / farmSettings.maxFertilization;
        water = farmNode.water / farmSettings.maxWater;
        bugs = farmNode.bugs / farmSettings.maxBugs;
    }

    private void UpdateStatus()
    {
        OnUpdateStatus.SafeInvoke(this);
    }
}
