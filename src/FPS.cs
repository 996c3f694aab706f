using UnityEngine;

/// <summary>
/// Counts the frames over each half second of real time, so the rate holds while the game is
/// paused or slowed; GetFPS gives the last rate, for the debug HUD.
/// </summary>
public class FPS : MonoBehaviour
{
	private static float fFPS;

	private int iFrames;
	private float fIntervalStart;

	void Awake() {
		fIntervalStart = Time.realtimeSinceStartup;
	}

	void Update() {
		iFrames++;
		float fElapsed = Time.realtimeSinceStartup - fIntervalStart;
		if (fElapsed >= 0.5f) {
			fFPS = Mathf.RoundToInt(iFrames / fElapsed);
			iFrames = 0;
			fIntervalStart = Time.realtimeSinceStartup;
		}
	}

	public static float GetFPS() {
		return fFPS;
	}
}
