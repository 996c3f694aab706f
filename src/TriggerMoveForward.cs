/*
 * Invisible trigger that undoes the backwards trigger: when the player enters, it clears the
 * backwards flag and moves the camera forward again.
 */
using UnityEngine;

public class TriggerMoveForward : MonoBehaviour
{
	private bool activated = false;
	
	// Use this for initialization
	void Start ()
	{
		this.GetComponent<MeshRenderer>().enabled = false;	
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (!activated && other.tag == "Player")
		{
			GameController.instance.playerController.bBackwards = false;
			GameController.instance.playerCamera.MoveForward();
		}
	}
}
