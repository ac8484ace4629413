using UnityEngine;

public class MinimapDynamicIcon : MonoBehaviour
{

	public RectTransform iconPrefab;
	public bool setAsMainIcon = false;
	private RectTransform icon;
	private MinimapPanel minimap;
	private Vector2 pos = new Vector2();

	void OnEnable()
	{
		if (icon == null)
		{
			if (minimap == null) //just in case we assign a minimap to objects we cannot find it automaticly
			{
				minimap = VR_GameSystem.Inst.Gui.minimap;

				if (minimap == null)
				{
					Debug.LogWarning("[MinimapIcon] Missing minimap object, can't make an icon.");
					enabled = false;
					return;
				}
			}

			if (setAsMainIcon)
				minimap.MainIcon = transform;

			icon = Instantiate(iconPrefab);
			icon.name = gameObject.name+" MinimapIcon";
			icon.SetParent(minimap.minimapPanel, false); //false prevents the icon from inheriting the local scale, rotation and position from minimap

		}
	}

	void OnDisable()
	{
		if (icon != null)
		{
			// Clears MainIcon only if it still points here, so another object's main icon is kept.
			if (minimap.MainIcon == transform)
				minimap.MainIcon = null;

			Destroy(icon.gameObject);
		}
	}

	/// <summary>
	/// LateUpdate places the icon after this frame's movement. World x/z are scaled by the minimap
	/// ratios into panel coordinates.
	/// </summary>
	void LateUpdate()
	{
		if (icon != null)
		{
			pos.x = minimap.MapXRatio * transform.position.x;
			pos.y = minimap.MapYRatio * transform.position.z;

			icon.anchoredPosition = pos;
		}
	}
}
