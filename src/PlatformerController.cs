using UnityEngine;

/// <summary>
/// The player's input. No control until GiveControl (the countdown's "go"); while in control the
/// player runs forward, or backwards while bBackwards, and jumps from the ground while the jump
/// button is held.
/// </summary>
public class PlatformerController : MonoBehaviour
{
	public bool bClickedJump;
	public bool bBackwards;

	private bool bControl = false;
	private PlatformerPhysics physics;

	void Awake() {
		physics = GetComponent<PlatformerPhysics>();
	}

	public bool HasControl() {
		return bControl;
	}

	public void GiveControl() {
		bControl = true;
	}

	/// <summary>
	/// The player stops where it is (the level's end, or death).
	/// </summary>
	public void RemoveControl() {
		bControl = false;
		rigidbody.velocity = Vector3.zero;
	}

	void Update() {
		if (!bControl) {
			return;
		}
		physics.Move(bBackwards ? -1 : 1);
		if (bClickedJump && physics.bGrounded) {
			physics.Jump();
			AudioController.Play(Globals.arrJumpSounds[Random.Range(0, Globals.arrJumpSounds.Length)]);
		}
	}
}
