/*
 * Fires a single reusable bullet object. Start records the bullet's starting pose and hides it,
 * and each shoot puts it back at that pose before showing it, playing particles and setting its
 * velocity.
 */
using UnityEngine;

public class Gun : IGun {

	public GameObject bullet;
	public ParticleSystem particles;
	public Vector3 bulletSpeed;
	
	private Vector3 position;
	private Quaternion rotation;
	private Vector3 scale;
	
	// Use this for initialization
	void Start () {
		if (this.bullet) {
			// The pose must be captured before the bullet is hidden, because reset restores these
			// exact values on every shot.
			position = bullet.transform.position;
			rotation = bullet.transform.rotation;
			scale = bullet.transform.localScale;
			this.bullet.SetActive(false);
		}
	}
	
	public override void shoot () {
		// Restoring first lets the same bullet be fired again from its starting point rather than
		// from wherever it landed.
		this.reset();
		this.bullet.SetActive(true);
		if(particles) particles.Play();
		if(bullet.rigidbody) bullet.rigidbody.velocity = this.bulletSpeed;
		
		AudioController.Play("skullCannon");
	}

	public override void reset()
	{
		bullet.transform.position = position;
		bullet.transform.rotation = rotation;
		bullet.transform.localScale = scale;
	}
}
