using UnityEngine;

/// <summary>
/// A "collectible" Coin
/// </summary>
public class Coin : MonoBehaviour {

	/// <summary>
	/// Shared by every coin; -1 lets the coin numbered 0 start a combo.
	/// </summary>
	public static int iLastCoin = -1;
    public int iSequenceNumber = 0;
    public int Amount = 1;

    // does the player collect it
    public bool collected
    {
        get { return _collected; }
        set { _collected = value; }
    }

    private ParticleSystem particles;
    private bool _collected;

	public Tween tweenCollect;

    // particle effect should be a child
    public void Awake()
    {
        particles = GetComponentInChildren<ParticleSystem>();
    }

    // when all particle effects have played out, delete game object
    void Update()
    {
        // With no particle system the coin hides on the very next frame.
        if (collected && (particles == null || particles.isStopped))
            gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!collected && other.gameObject.GetComponent<PlatformerPhysics>() != null)
        {
            collected = true;
            // render off instead of delete game object
            // because particle effect needs to play out still
            GetComponentInChildren<MeshRenderer>().enabled = false;
			bool bCombo = false;

			// See if this is a combo Ring.
			if (this.iSequenceNumber == Coin.iLastCoin + 1)
				bCombo = true;

			// The next coin counts as a combo only if its number is exactly one above this;
			// collecting out of order restarts the chain from here.
			Coin.iLastCoin = this.iSequenceNumber;

			// Collect with combo feedback.
            GameController.instance.CollectRings(Amount, bCombo);

            if (particles != null)
                particles.Play();

			// Disable all Tweens and enable the collect Tween.
			if (this.tweenCollect != null)
			{
				// Every Tween on this object is disabled, including tweenCollect itself, which is
				// then re-enabled alone.
				Tween[] arTweens = GetComponents<Tween> ();

				for(int i = 0; i < arTweens.Length; i++)
					arTweens[i].enabled = false;

				tweenCollect.enabled = true;
			}
        }
    }



}
