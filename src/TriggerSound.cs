/*
 * Invisible trigger that plays the named sound when the player enters, with a set chance.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour
{
	public string SoundName;
	public int Percent = 50;
	
	// Use this for initialization
	void Start ()
	{
		this.GetComponent<MeshRenderer>().enabled = false;	
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" &&
		    SoundName != null &&
		    Random.Range(0,100) < Percent)
		{
			Debug.Log ("Toca som: " + SoundName);
			AudioController.Play(SoundName);
		}
	}
}
