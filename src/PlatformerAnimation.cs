using UnityEngine;

/// <summary>
/// The player's Animator follows its states: running while in control, jumping while off the
/// ground, crouching while the button is held.
/// </summary>
public class PlatformerAnimation : MonoBehaviour
{
	private Animator animator;
	private PlatformerController controller;
	private PlatformerPhysics physics;

	void Awake() {
		animator = GetComponent<Animator>();
		controller = GetComponent<PlatformerController>();
		physics = GetComponent<PlatformerPhysics>();
	}

	void Update() {
		animator.SetBool("run", controller.HasControl());
		animator.SetBool("jump", !physics.bGrounded);
		animator.SetBool("crouch", physics.bCrouched);
	}
}
