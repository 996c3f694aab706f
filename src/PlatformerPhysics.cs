using UnityEngine;

/// <summary>
/// Moves the player from its attributes: the run speed as its velocity, and its own gravity, which
/// brings a jump back down to the height it left. A hazard tagged "Enemy", or a fall of more than
/// the fall limit below the respawn point, is a hit; a contact with "LevelEnd" ends the level.
/// Both count only while the player has control, which either of them removes, so each happens
/// once.
/// </summary>
public class PlatformerPhysics : MonoBehaviour
{
	public PlatformerAttributes attributes = new PlatformerAttributes();

	public bool bGrounded = true;
	public bool bCrouched = false;

	private PlatformerController controller;
	private Vector3 vRespawnPoint;
	private float fGroundHeight;
	// Game time until which no hit counts, after the shield took one.
	private float fNoHitUntil;

	void Awake() {
		controller = GetComponent<PlatformerController>();
	}

	public void SetRespawnPoint(Vector3 pPoint) {
		vRespawnPoint = pPoint;
	}

	/// <summary>
	/// One frame of running in pDirection (1 forward, -1 backwards), falling while in the air.
	/// </summary>
	public void Move(float pDirection) {
		Vector3 velocity = new Vector3(attributes.fRunSpeed * pDirection, rigidbody.velocity.y, 0);
		if (!bGrounded) {
			velocity.y -= attributes.fGravity * Time.deltaTime;
			if (velocity.y < 0 && transform.position.y <= fGroundHeight) {
				transform.position = new Vector3(transform.position.x, fGroundHeight, transform.position.z);
				velocity.y = 0;
				bGrounded = true;
			}
		}
		rigidbody.velocity = velocity;

		if (transform.position.y < vRespawnPoint.y - attributes.fFallLimit) {
			Hit();
		}
	}

	public void Jump() {
		fGroundHeight = transform.position.y;
		bGrounded = false;
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, attributes.fJumpSpeed, 0);
	}

	public void Crouch() {
		if (!bCrouched) {
			bCrouched = true;
			transform.localScale = Vector3.Scale(transform.localScale, new Vector3(1, 0.5f, 1));
		}
	}

	public void UnCrouch() {
		if (bCrouched) {
			bCrouched = false;
			transform.localScale = Vector3.Scale(transform.localScale, new Vector3(1, 2, 1));
		}
	}

	void OnTriggerEnter(Collider pOther) {
		if (!controller.HasControl()) {
			return;
		}
		if (pOther.tag == "Enemy") {
			Hit();
		} else if (pOther.tag == "LevelEnd") {
			GameController.instance.OnReachLevelEnd();
		}
	}

	/// <summary>
	/// The shield takes the hit and ends, and a moment of protection follows; without it the hit
	/// kills.
	/// </summary>
	private void Hit() {
		if (Time.time < fNoHitUntil) {
			return;
		}
		if (GameController.instance.bShield) {
			GameController.instance.interfaceController.hudController.EndShield();
			fNoHitUntil = Time.time + Globals.SHIELD_AFTERHIT_DURATION;
			return;
		}
		controller.RemoveControl();
		AudioController.Play(Globals.arrDeathNormal[Random.Range(0, Globals.arrDeathNormal.Length)]);
		GameController.instance.Die();
	}
}
