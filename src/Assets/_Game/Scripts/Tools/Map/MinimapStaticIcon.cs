using UnityEngine;

public class MinimapStaticIcon : MonoBehaviour
{

	public RectTransform iconPrefab;
	private RectTransform icon;
	private MinimapPanel minimap;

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

			icon = Instantiate(iconPrefab);
			icon.name = gameObject.name + " MinimapIcon";
			icon.SetParent(minimap.minimapPanel, false); //false prevents the icon from inheriting the local scale, rotation and position from minimap

			// Placed once here and again only when the minimap ratios change. Moving the object
			// afterwards leaves the icon where it is.
			OnRatioUpdate();

			minimap.OnRatioUpdate.AddListener(OnRatioUpdate);
		}
	}

	void OnRatioUpdate()
	{
		icon.anchoredPosition = new Vector2(minimap.MapXRatio * transform.position.x, minimap.MapYRatio * transform.position.z);
	}

	void OnDisable()
	{
		if (icon != null)
		{
			Destroy(icon.gameObject);
		}

		// Unhooking keeps OnRatioUpdate from running against a destroyed icon.
		if (minimap != null)
		{
			minimap.OnRatioUpdate.RemoveListener(OnRatioUpdate);
		}
	}
}
