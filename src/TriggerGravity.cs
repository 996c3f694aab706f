/*
 * Invisible trigger that turns on gravity for the assigned rigidbody when the player enters.
 */
using UnityEngine;

public class TriggerGravity : MonoBehaviour {

	public Rigidbody objeto;
	// Use this for initialization
	void Start () {
		this.GetComponent<MeshRenderer>().enabled = false;		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && objeto)
			objeto.useGravity = true;
	}
}
