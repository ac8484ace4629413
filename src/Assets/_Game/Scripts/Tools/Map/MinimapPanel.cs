/*
 * Zooms and positions a minimap panel inside a ScrollRect. The two ratios convert world units
 * (mapXSize, mapYSize) into panel pixels. Init caches those ratios and the panel's starting size,
 * and it runs on first access to a ratio property or on OnEnable. Each Scale method clamps scale
 * to scaleMin..scaleMax, then ApplyScale resizes the panel while keeping the same world point at
 * its anchored position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MinimapPanel : MonoBehaviour
{
	//wiring
	public RectTransform minimapPanel;
	public ScrollRect minimapScrollRect;
	public float mapXSize;
	public float mapYSize;
	public Image minimapImage;

	//readonlys
	private float mapDefaultWidth;
	private float mapDefaultHeight;
	/// <summary>
	/// Panel pixels per world unit; for example, a 400-wide panel with mapXSize 200 gives 2.
	/// </summary>
	private float mapXRatio;
	private float mapYRatio;
	private bool initialised = false;

	//callbacks
	public UnityEvent OnRatioUpdate;

	//input
	public float zoomSpeed = 0.5f;
	private Transform mainIcon;

	//drag effect variables	
	private Vector2 vecBuffer = new Vector2(0, 0);
	public float scaleMax = 4.0f;
	public float scaleMin = 0.5f;
	float scale = 1.0f;

	#region Properties
	public Transform MainIcon
	{
		get { return mainIcon; }
		set { mainIcon = value; }
	}

	public float MapXRatio
	{
		get
		{
			if (!initialised)
				Init();
			return mapXRatio;
		}
	}

	public float MapYRatio
	{
		get
		{
			if (!initialised)
				Init();
			return mapYRatio;
		}
	}
	#endregion

	public void Update()
	{

	}

	private void UpdateRatio()
	{
		mapXRatio = minimapPanel.rect.width / mapXSize;
		mapYRatio = minimapPanel.rect.height / mapYSize;

		OnRatioUpdate.SafeInvoke();
	}

	private void Init()
	{
		UpdateRatio();

		// Read only once, so every later scale multiplies the size the panel had at Init rather
		// than its current size.
		mapDefaultWidth = minimapPanel.sizeDelta.x;
		mapDefaultHeight = minimapPanel.sizeDelta.y;

		initialised = true;
	}

	public void ScaleDelta(float amount)
	{
		scale += amount;
		if (scale < scaleMin)
			scale = scaleMin;
		if (scale > scaleMax)
			scale = scaleMax;

		ApplyScale(scale);
	}
	public void ScaleMultiplier(float multiplier)
	{
		scale *= multiplier;
		if (scale < scaleMin)
			scale = scaleMin;
		if (scale > scaleMax)
			scale = scaleMax;

		ApplyScale(scale);
	}
	public void ScaleSet(float value)
	{
		scale = value;

		if (scale < scaleMin)
			scale = scaleMin;
		if (scale > scaleMax)
			scale = scaleMax;

		ApplyScale(scale);
	}

	private void Reclamp()
	{
		vecBuffer.x = 4;
		vecBuffer.y = 4;
		// Setting a nonzero velocity makes the ScrollRect treat the content as moving on its next
		// update.
		minimapScrollRect.velocity = vecBuffer;
	}

	private void ApplyScale(float scale)
	{
		//remember anchors mid point
		Vector2 anchorMidPoint = minimapPanel.anchoredPosition;
		// The position is stored in world units so it can be rebuilt with the new ratio: 100 at
		// ratio 2 is 50; doubling the scale gives ratio 4, so it becomes 200.
		anchorMidPoint.x /= mapXRatio;
		anchorMidPoint.y /= mapYRatio;

		//scale up the map
		Vector2 sizeDelta = new Vector2();
		sizeDelta.x = mapDefaultWidth * scale;
		sizeDelta.y = mapDefaultHeight * scale;
		minimapPanel.sizeDelta = sizeDelta;

		//update ratio
		UpdateRatio();


		//rescale back the position only so the map does not move
		sizeDelta.x = anchorMidPoint.x * mapXRatio;
		sizeDelta.y = anchorMidPoint.y * mapYRatio;

		minimapPanel.anchoredPosition = sizeDelta;

		Reclamp();

	}

	public void OnEnable()
	{
		if(!initialised)
			Init();

		//if there is a main icon, center the map on it
		if(mainIcon)
		{
			
			Vector2 pivot = minimapPanel.pivot;
			Vector2 panelSize = minimapPanel.sizeDelta;
			// World z is used as the map's vertical axis.
			vecBuffer.x = -mapXRatio * mainIcon.position.x + panelSize.x * pivot.x;
			vecBuffer.y = -mapYRatio * mainIcon.position.z + panelSize.y * pivot.y;
			minimapPanel.anchoredPosition = vecBuffer;

			Reclamp();
		}
	}
}
