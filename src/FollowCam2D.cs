using UnityEngine;

public class FollowCam2D : MonoBehaviour
{
	public GameObject target;

	public void shake(Vector3 pAmount) {
	}

	public void MoveBackwards() {
	}

	public void MoveForward() {
	}
}
