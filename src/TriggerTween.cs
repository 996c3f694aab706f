/*
 * Invisible trigger that, when the player enters, enables every listed tween, or disables them all
 * when stop is set, and can also play a sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerTween : MonoBehaviour
{
	public List<Tween> tweens;
	public bool stop;
	public string SoundName = string.Empty;
	public float delayToPlaySound;
	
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
			for (int i=0; i < tweens.Count; i++)
			{
				// One flag both starts and halts the tweens, so one trigger can stop what another
				// started.
				tweens[i].enabled = !stop;
			}
			
			if(SoundName != string.Empty)
			{
				// A positive delay uses the full Play overload with the item's own volume; zero or
				// less plays at once.
				if(delayToPlaySound > 0)
				{
					AudioItem item = AudioController.GetAudioItem(SoundName);
					AudioController.Play(SoundName, item.Volume, delayToPlaySound, 0);
				}
				else
				{
					AudioController.Play(SoundName);
				}
			}
		}
	}
}
