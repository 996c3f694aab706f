/*
 * Makes a coin fly toward an object tagged "Magnetic" once that object's trigger touches it, until
 * the coin is collected.
 */
using UnityEngine;

public class MagneticPowerUp : MonoBehaviour {
	Transform target = null;
	Coin coin = null;
	
	void Awake () {
		coin = gameObject.GetComponent<Coin>();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.transform.tag == "Magnetic") {
			target = other.transform;
			// The coin's own Tween components are switched off so they no longer move it while it
			// is being pulled.
			Component[] tweens = gameObject.GetComponents(typeof(Tween));
			foreach (Tween aTween in tweens)
			{
			    aTween.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null && coin != null && !coin.collected) {
			// Each frame the coin moves a fixed fraction (MAGNETIC_SPEED) of the remaining
			// distance, so it closes in fast at first and then slows.
			transform.position = Vector3.Lerp(transform.position, target.position, Globals.MAGNETIC_SPEED);
		}	
	}
}
