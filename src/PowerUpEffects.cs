/*
 * Turns the shield, magnetic and slow-motion particle effects on and off by activating their
 * GameObjects. All three start disabled. Each method does nothing when its particle system is not
 * assigned.
 */
using UnityEngine;

public class PowerUpEffects : MonoBehaviour {
	
	public ParticleSystem shieldParticles;
	public ParticleSystem magneticParticles;
	public ParticleSystem slowParticles;
	
	public void Awake() {
		DisableShieldEffect();
		DisableMagneticEffect();
		DisableSlowEffect();
	}
	
	public void ActivateShieldEffect () {
		if (shieldParticles != null) {
			shieldParticles.gameObject.SetActive(true);
		}
	}
	
	public void DisableShieldEffect () {
		if (shieldParticles != null) {
			shieldParticles.gameObject.SetActive(false);
		}
	}
	
	public void ActivateMagneticEffect () {
		if (magneticParticles != null) {
			magneticParticles.gameObject.SetActive(true);
		}
	}
	
	public void DisableMagneticEffect () {
		if (magneticParticles != null) {
			magneticParticles.gameObject.SetActive(false);
		}
	}
	
	public void ActivateSlowEffect () {
		if (slowParticles != null) {
			slowParticles.gameObject.SetActive(true);
		}
	}
	
	public void DisableSlowEffect () {
		if (slowParticles != null) {
			slowParticles.gameObject.SetActive(false);
		}
	}
}
