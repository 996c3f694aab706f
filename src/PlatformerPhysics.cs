using UnityEngine;

public class PlatformerPhysics : MonoBehaviour
{
	public PlatformerAttributes attributes = new PlatformerAttributes();

	public void SetRespawnPoint(Vector3 pPoint) {
	}

	public void Crouch() {
	}

	public void UnCrouch() {
	}
}
