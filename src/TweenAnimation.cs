using UnityEngine;

/// <summary>
/// An entry of TweenAnimationManager: Play starts the delay, update counts it down by the frame
/// time and then plays the tween.
/// </summary>
[System.Serializable]
public class TweenAnimation
{
	public Tween tween;
	public float delay;

	private bool bWaiting = false;
	private float fWait;

	public void Play() {
		bWaiting = true;
		fWait = delay;
	}

	public void update() {
		if (bWaiting) {
			fWait -= Time.deltaTime;
			if (fWait <= 0) {
				bWaiting = false;
				tween.Play();
			}
		}
	}

	public bool IsPlaying() {
		return bWaiting || tween.IsPlaying();
	}
}
