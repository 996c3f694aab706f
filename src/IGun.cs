/*
 * Abstract Unity component base; each concrete gun must implement shoot and reset.
 */
using UnityEngine;

public abstract class IGun : MonoBehaviour {

	public abstract void shoot();
	public abstract void reset();
	
}
