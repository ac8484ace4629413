/*
 * Fades and scales a window in each time it is enabled. OnEnable resets the timer and applies the
 * start alpha and scale, then Update advances the timer and Animate interpolates. Once
 * animationTime is reached, Animate sets the end values and stops.
 */
using UnityEngine;

public class WindowAnimator: MonoBehaviour {
	private Transform transform;
	private CanvasGroup cg;
	private float currentTime = 0f;
	public float animationTime = 1f;
	public float startAlpha = 0.1f;
	public float endAlpha = 1f;
	public float startScale = 1.12f;
	public float endScale = 1f;

	private bool animate = true;

	public void OnEnable() {
		animate = true;

		currentTime = 0f;

		if (transform == null) {
			transform = GetComponent<Transform>();
		}

		if(cg == null) {
			cg = GetComponent<CanvasGroup>();
			if (cg == null) {
				cg = this.gameObject.AddComponent<CanvasGroup>();
			}
		}

		// animationTime divides the progress in Animate, so zero or below is refused.
		if(animationTime <= 0f) {
			Debug.LogError("[WindowAnimator] : animation time has to be bigger than 0! Disabling.");
			this.enabled = false;
			return;
		}

		Initiate();
	}

	private void Initiate() {
		cg.alpha = startAlpha;
		Vector3 newScale = transform.localScale;
		newScale.x = startScale;
		newScale.y = startScale;
		transform.localScale = newScale;
	}

	public void Animate() {
		if (currentTime >= animationTime) {
			cg.alpha = endAlpha;
			Vector3 newScaleEnd = transform.localScale;
			newScaleEnd.x = endScale;
			newScaleEnd.y = endScale;
			transform.localScale = newScaleEnd;
			animate = false;
			return;
		}
		// This equals currentTime / animationTime. With 1 s total and 0.25 s elapsed, the defaults
		// give alpha 0.325 and scale 1.09.
		float percent = 1f - (animationTime - currentTime) / animationTime;
        cg.alpha = Mathf.Lerp(startAlpha, endAlpha, percent);
		// Only x and y scale change; z keeps its value.
		Vector3 newScale = transform.localScale;
		newScale.x = Mathf.Lerp(startScale, endScale, percent);
		newScale.y = Mathf.Lerp(startScale, endScale, percent);
		transform.localScale = newScale;
	}

	public void Update () {
		if (animate) {
			currentTime += Time.deltaTime;
			Animate();
		}
	}
}
