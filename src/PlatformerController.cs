using UnityEngine;

public class PlatformerController : MonoBehaviour
{
	public bool bClickedJump;
	public bool bBackwards;

	public bool HasControl() {
		return false;
	}

	public void GiveControl() {
	}

	public void RemoveControl() {
	}
}
