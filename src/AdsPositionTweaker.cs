/*
 * Switches a RectTransform between two stored layouts, one applied on enable when the GUI reports
 * ads enabled and the other when it does not. The save methods copy the current layout into either
 * slot.
 */
using UnityEngine;

public class AdsPositionTweaker : MonoBehaviour {

	public RectTransform targetRectTransform;

	[SerializeField]
	private RectTransformData normalTransformData;
	[SerializeField]
	private RectTransformData adsTransformData;

	public void SetAdsPosition() {
		targetRectTransform.SetData(adsTransformData);
	}

	public void SetNormalPosition() {
		targetRectTransform.SetData(normalTransformData);
	}

	public void SaveNormalPosition() {
		normalTransformData = targetRectTransform.GetData();
	}

	public void SaveAdsPosition() {
		adsTransformData = targetRectTransform.GetData();
	}

	void OnEnable() {
		// Without a target there is nothing to position, so the component turns itself off.
		if(targetRectTransform == null) {
			Debug.Log("[AdsPositionTweaker] target RectTransform variable can't be null!", this);
			this.enabled = false;
			return;
		}
		if (VR_GameSystem.Inst.Gui.AdsEnabled) {
			SetAdsPosition();
		} else {
			SetNormalPosition();
		}
	}
}
