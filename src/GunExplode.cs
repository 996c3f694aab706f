/*
 * Applies an explosion push to every child rigidbody, plays every child particle system, then
 * shakes the player camera. Reset does nothing, so each shot leaves the pieces where they fell.
 */
using UnityEngine;
using System.Collections;

public class GunExplode : IGun
{
	public float explosionForce = 20000.0f;
	public float explosionRadius = 10.0f;
	public Vector3 direction = Vector3.up;
	
	public Vector3 cameraShake = Vector3.one;
	
	// Use this for initialization
	void Start()
	{	
	}
	
	/// <summary>
	/// When run as a coroutine, waits five seconds and then calls shoot.
	/// </summary>
	IEnumerator explode()
	{
		yield return new WaitForSeconds(5);
		shoot();
	}
	
	public override void shoot()
	{
		Rigidbody[] childRb = this.GetComponentsInChildren<Rigidbody>();
		for (int i = 0; i < childRb.Length; i++) {
			// The blast origin sits half the radius along direction from this object. With radius
			// 10 and the default direction, it is 5 units above the object.
			float objectRadius = explosionRadius * 0.5f;
			childRb[i].AddExplosionForce(explosionForce, transform.position + direction * objectRadius, explosionRadius);
		}
		ParticleSystem[] childParticles = this.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < childParticles.Length; i++) {
			childParticles[i].Play();
		}
		
		GameController.instance.playerCamera.shake(this.cameraShake);
	}
	
	public override void reset(){}
}
