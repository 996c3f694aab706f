/*
 * Invisible trigger that, when the player enters, flags the player as moving backwards and tells
 * the camera to move backwards.
 */
using UnityEngine;

public class TriggerMoveBackwards : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.GetComponent<MeshRenderer>().enabled = false;	
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			GameController.instance.playerController.bBackwards = true;
			GameController.instance.playerCamera.MoveBackwards();
		}
	}
}
