/*
 * Invisible trigger that starts an animation on a target object when the player enters, through an
 * Animator bool or a legacy Animation clip. It can also play a delayed sound and particles. For
 * two named clips, it plays the clip backwards after three seconds to return to rest.
 */
using UnityEngine;

public class TriggerAnimation : MonoBehaviour
{
	public GameObject animatedObject;
	public string animationName;
	public string soundName = string.Empty;
	public float delayToPlaySound;
	public ParticleSystem particles;

	private Animator animator;
	private Animation anim;
	private bool activated = false;

	void Awake()
	{
		GetComponent<MeshRenderer>().enabled = false;

		if(animatedObject != null)
		{
			animator = animatedObject.GetComponent<Animator>();
			anim = animatedObject.GetComponent<Animation>();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!activated && other.tag == "Player")
		{
			if(animator != null)
				animator.SetBool(animationName, true);

			if(anim != null)
			{
				// Speed is set back to 1 because ReturnToIdle leaves it at -1.
				anim[animationName].speed = 1;
				anim.Play(animationName);

				// Sound is tied to the legacy Animation branch, so a target with only an Animator
				// plays none.
				if(soundName != string.Empty)
				{
					if(delayToPlaySound > 0)
					{
						AudioItem item = AudioController.GetAudioItem(soundName);
						// The delayed call reuses the audio item's own volume.
						AudioController.Play(soundName, item.Volume, delayToPlaySound, 0);
					}
					else
					{
						AudioController.Play(soundName);
					}
				}

				if(animationName == "reaper_attack")
				{
					Invoke("ReturnToIdle", 3f);
				}
				if(animationName == "axe_attack")
				{
					Invoke("ReturnToIdle", 3f);
				}
			}

			if(particles != null)
			{
				particles.Play();
			}
		}
	}

	public void ReturnToIdle()
	{
		// A negative speed runs the clip in reverse.
		anim[animationName].speed = -1;
		anim.Play(animationName);
	}
}
