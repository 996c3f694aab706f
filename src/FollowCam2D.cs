using UnityEngine;

/// <summary>
/// On "Main Camera": follows target every frame at an offset that leads on the side the player
/// runs to, swinging over when the run turns. A shake jolts it by up to the amount given, dying
/// away over SHAKE_TIME.
/// </summary>
public class FollowCam2D : MonoBehaviour
{
	private const float SHAKE_TIME = 0.5f;

	public GameObject target;
	public Vector3 vOffset = new Vector3(4, 2, -10);

	// 1 leads forward, -1 backwards; it swings over in half a second.
	private float fSide = 1;
	private bool bBackwards = false;
	private Vector3 vShake;
	private float fShakeTime;

	public void shake(Vector3 pAmount) {
		vShake = pAmount;
		fShakeTime = SHAKE_TIME;
	}

	public void MoveBackwards() {
		bBackwards = true;
	}

	public void MoveForward() {
		bBackwards = false;
	}

	void LateUpdate() {
		// No target until the level has placed the player.
		if (target == null) {
			return;
		}
		fSide = Mathf.MoveTowards(fSide, bBackwards ? -1 : 1, Time.deltaTime * 4);
		fShakeTime = Mathf.Max(fShakeTime - Time.deltaTime, 0);
		Vector3 vJolt = Vector3.Scale(vShake, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (fShakeTime / SHAKE_TIME);
		transform.position = target.transform.position + new Vector3(vOffset.x * fSide, vOffset.y, vOffset.z) + vJolt;
	}
}
