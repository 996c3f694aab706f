using UnityEngine;

[System.Serializable]
public class TweenAnimation
{
	public Tween tween;
	public float delay;

	public void Play() {
	}

	public void update() {
	}

	public bool IsPlaying() {
		return false;
	}
}
