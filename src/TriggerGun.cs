/*
 * Invisible trigger that fires every listed gun, in list order, each time the player enters.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerGun : MonoBehaviour {
	
	private bool activated = false;
	public List<IGun> guns;
	
	// Use this for initialization
	void Start () {
		this.GetComponent<MeshRenderer>().enabled = false;	
	}
	
	void OnTriggerEnter (Collider other)
	{
		// The guns list must be assigned, since it is read without a null check.
		if (!activated && other.tag == "Player") {
			for(int i = 0; i < guns.Count; i++)
			{
				this.guns[i].shoot();
			}
		}
	}
}
