/*
 * Holds per-level game state and setup, reached through a static instance. Awake loads or reuses
 * the Configuration object, spawns the player from playerPrefab, caches its components, reads the
 * level number from the scene name and initialises the level and life controllers. SequencialStart
 * must come after Awake, since it moves that player to the LevelStart marker, wires the shared
 * controllers back to this object and starts the ambience. During play it counts rings and combos,
 * keeps a debug timer, eases Time.timeScale for slow motion and toggles power-ups. It then hands
 * off to the end screen or the death sequence.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	private static GameController _instance;

	public InterfaceController interfaceController;

	public Configuration configuration;

	public GameObject playerPrefab;
	public FollowCam2D playerCamera;

	public GameObject player;
	public PlatformerPhysics playerPhysics;
	public PlatformerController playerController;
	public PlatformerAnimation playerAnimation;
	public PowerUpEffects powerUpEffects;
	public SphereCollider magneticPowerup;
	
	private int iRings;
	private int iTotalRings;

	private int iComboCounter;

	private float fTimeStart;
	private float fTimeEnd;

	public bool bDebug;
	public bool bPaused = true;

	public int currentLevelNumber;
	
	private bool bStartingSlowMotion;
	private bool bStoppingSlowMotion;

	public bool bShield;

	/// <summary>
	/// Returns the registered controller, creating a GameObject with a new GameController if none
	/// is registered yet; Awake replaces the reference with the scene's own component.
	/// </summary>
	public static GameController instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("GameController").AddComponent<GameController>();
			return _instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		_instance = null;
	}

	void Awake()
	{
		// Registers itself first, so later calls to the instance getter get this object instead of
		// creating a new one. The level number comes from three characters at index 6 of the scene
		// name: if characters 6 to 8 read 004, the level is 4. That number then indexes
		// Globals.arrCoins for the ring total.
		_instance = this;

		SingletonMonoBehaviour<AudioController>.Instance.InitializeAudioItems();

		// Loading the Configuration Prefab
		if (GameObject.Find ("Configuration") == null)
		{
			// Reuses a Configuration object already in the scene. Otherwise it instantiates the
			// prefab from Resources and names it Configuration, so later Find calls match it.
			GameObject config = Instantiate (Resources.Load ("Configuration/Configuration", typeof(GameObject))) as GameObject;
			config.transform.name = "Configuration";
			configuration = config.GetComponent<Configuration> ();
		} else 
		{
			configuration = GameObject.Find ("Configuration").GetComponent<Configuration> ();
		}

		bDebug = configuration.getBool ("DEBUG");

		/// GAMECONTROLLER CONFIG
		interfaceController.gameController = this;
		
		// load player 
		player = Instantiate (playerPrefab) as GameObject;
		player.transform.name = "player";
				
		ClothController cc = player.GetComponent<ClothController> ();
		cc.gameController = this;
		// The cloth component receives this controller before SetAll runs.
		cc.SetAll ();

		playerController = player.GetComponent<PlatformerController> ();
		playerAnimation = player.GetComponent<PlatformerAnimation> ();
		playerPhysics = player.GetComponent<PlatformerPhysics> ();
		powerUpEffects = player.GetComponent<PowerUpEffects>();

		magneticPowerup = player.transform.FindChild ("magneticCollider").GetComponent<SphereCollider> ();
		// The magnet collider's radius is fixed from Globals; StartMagnetic and StopMagnetic only
		// switch its GameObject on and off.
		magneticPowerup.radius = Globals.MAGNETIC_SIZE;

		// find what level we are
		currentLevelNumber = int.Parse(Application.loadedLevelName.Substring(6, 3));

		// total of rings
		iTotalRings = Globals.arrCoins [currentLevelNumber];
		
		LevelController.instance.Init ();

		LifeController.instance.Init ();
	}

	/// <summary>
	/// Needs Awake to have run, because it reads player, playerPhysics and iTotalRings. The start
	/// marker's mesh is hidden, its position, rotation and scale are copied to the player, its
	/// position becomes the respawn point, and the marker is disabled. The end marker only has its
	/// renderer turned off.
	/// </summary>
	public void SequencialStart()
	{
		interfaceController.hudController.SetRings (iRings + "/" + iTotalRings);

		GameObject gLevelStart = GameObject.Find ("LevelStart");
		
		gLevelStart.GetComponentInChildren<MeshRenderer> ().enabled = false;
		
		player.transform.position = gLevelStart.transform.position;
		player.transform.rotation = gLevelStart.transform.rotation;
		player.transform.localScale = gLevelStart.transform.localScale;
		
		gLevelStart.SetActive (false);

		playerPhysics.SetRespawnPoint (gLevelStart.transform.position);

		GameObject gLevelEnd = GameObject.Find ("LevelEnd");

		gLevelEnd.GetComponent<MeshRenderer> ().enabled = false;

		Level level = GameObject.Find ("ConfigurationLevel").GetComponent<Level> ();
		// A level can override the player's physics attributes with its own.
		if (level.useLevelPlayerAttributes) 
		{
			playerPhysics.attributes = level.playerAttributes;
		}

		// parallax
		GameObject goCameraParticles = GameObject.Find ("CameraParticles");
		// The object's world position before reparenting becomes its offset from the main camera,
		// so it travels with the view.
		if (goCameraParticles != null) 
		{
			Vector3 temp = goCameraParticles.transform.position;
			goCameraParticles.transform.parent = Camera.main.transform;
			goCameraParticles.transform.localPosition = temp;
		}
		
		playerCamera.target = player;

		interfaceController.hudController.StartCountDown (false);
		GameObject loadingController = GameObject.Find ("LoadingController");
		if (loadingController != null) 
		{
			Destroy (loadingController);
		}

		LifeController.instance.gameController = this;
		LevelController.instance.gameController = this;
		FacebookController.instance.gameController = this;
		ConnectionController.instance.gameController = this;

		// volumes
		if (PlayerPrefs.HasKey ("MusicVolume")) 
		{
			// A saved volume is applied only when a value was stored; otherwise the category keeps
			// its current volume.
			AudioController.SetCategoryVolume("Music", PlayerPrefs.GetFloat("MusicVolume"));
		}
		if (PlayerPrefs.HasKey ("SoundVolume")) 
		{
			AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat("SoundVolume"));
		}

		AudioController.Play ("ambience");
	}

	void Update()
	{
		// calc time
		if (bDebug) 
		{
			// The elapsed time shown in debug is fTimeEnd minus fTimeStart, rounded to whole
			// seconds.
			if (!bPaused) 
			{
				// fTimeEnd follows Time.time, as do StartTimer and StopTimer; Time.time stands
				// still while paused.
				fTimeEnd = Time.time;
			}
			int elapsedTime = Mathf.RoundToInt (fTimeEnd - fTimeStart);
			interfaceController.hudController.SetDebug (elapsedTime, player.rigidbody.velocity.x);
		}

		// Paused
		if (bPaused) {
			// Returning here also freezes any slow-motion ramp while paused.
			return;		
		}

		// SlowMotion
		if (bStartingSlowMotion) 
		{
			// Each unpaused frame moves timeScale 0.05 toward the target, so a change of 0.5 takes
			// ten frames. Starting is checked first, so a StopSlowMotion call made while still
			// slowing down waits until the slowdown finishes.
			if (Time.timeScale > Globals.SLOWMOTION_SCALE) 
			{
				Time.timeScale -= 0.05f;
			} else 
			{
				bStartingSlowMotion = false;
			}
		} else
		if (bStoppingSlowMotion) 
		{
			if (Time.timeScale < 1.0f) 
			{
				Time.timeScale += 0.05f;
			} else 
			{
				bStoppingSlowMotion = false;
			}
		}
	}
		
	public void CollectRings(int amount, bool pCombo)
	{
		// The total is capped at the level's ring count: 18 of 20 plus 5 becomes 20.
		if ((iRings + amount) > iTotalRings) {
			iRings = iTotalRings;
		} else
		{
			iRings += amount;
		}
		interfaceController.hudController.SetRings (iRings + "/" + iTotalRings);

		// Consecutive combo pickups grow the counter, and any non-combo pickup resets it to 0.
		if (pCombo) 
		{
			iComboCounter++;

		} else {
			iComboCounter = 0;
		}

		// combo++
		switch (iComboCounter) {
		// Every tenth combo pickup up to 200 plays its own sound instead of the usual ring sound;
		// beyond 200, the usual sound plays again.
		case 10:
			AudioController.Play (Globals.Combo10Sound);
			break;
		case 20:
			AudioController.Play (Globals.Combo20Sound);
			break;
		case 30:
			AudioController.Play (Globals.Combo30Sound);
			break;
		case 40:
			AudioController.Play (Globals.Combo40Sound);
			break;
		case 50:
			AudioController.Play (Globals.Combo50Sound);
			break;
		case 60:
			AudioController.Play (Globals.Combo60Sound);
			break;
		case 70:
			AudioController.Play (Globals.Combo70Sound);
			break;
		case 80:
			AudioController.Play (Globals.Combo80Sound);
			break;
		case 90:
			AudioController.Play (Globals.Combo90Sound);
			break;
		case 100:
			AudioController.Play (Globals.Combo100Sound);
			break;
		case 110:
			AudioController.Play (Globals.Combo110Sound);
			break;
		case 120:
			AudioController.Play (Globals.Combo120Sound);
			break;
		case 130:
			AudioController.Play (Globals.Combo130Sound);
			break;
		case 140:
			AudioController.Play (Globals.Combo140Sound);
			break;
		case 150:
			AudioController.Play (Globals.Combo150Sound);
			break;
		case 160:
			AudioController.Play (Globals.Combo160Sound);
			break;
		case 170:
			AudioController.Play (Globals.Combo170Sound);
			break;
		case 180:
			AudioController.Play (Globals.Combo180Sound);
			break;
		case 190:
			AudioController.Play (Globals.Combo190Sound);
			break;
		case 200:
			AudioController.Play (Globals.Combo200Sound);
			break;
		default :
			AudioController.Play("ring06");
			break;
		}

		interfaceController.hudController.SetCombo (iComboCounter);
	}
	
	public int GetRings()
	{
		return iRings;
	}

	public void OnReachLevelEnd()
	{
		// Completion is recorded before control is removed and before the end screen reads the
		// ring count through GetRings.
		LevelController.instance.SetLevelComplete (currentLevelNumber, iRings);

		playerController.RemoveControl ();

		GA.API.Design.NewEvent ("inGame:LevelEnd:LevelCompleted", iRings);

		interfaceController.endScreenController.Show (true);
	}

	public void Die()
	{	
		AudioController.Play ("die");

		LifeController.instance.RemoveLife ();

		interfaceController.hudController.StartDie ();

		// Stopping the debug timer freezes the elapsed time at the moment of death.
		StopTimer ();
	}

	public void StartSlowMotion()
	{
		GA.API.Design.NewEvent("inGame:pwup:SlowMotion");
		powerUpEffects.ActivateSlowEffect();
		// Clears the stopping flag, so a new slowdown overrides a speed-up still in progress.
		bStartingSlowMotion = true;
		bStoppingSlowMotion = false;
	}

	public void StopSlowMotion()
	{
		powerUpEffects.DisableSlowEffect();
		bStoppingSlowMotion = true;
	}

	public void StartMagnetic()
	{
		GA.API.Design.NewEvent("inGame:pwup:Magnetic");
		powerUpEffects.ActivateMagneticEffect();
		magneticPowerup.gameObject.SetActive (true);
	}

	public void StopMagnetic()
	{
		powerUpEffects.DisableMagneticEffect();
		magneticPowerup.gameObject.SetActive (false);
	}

	public void StartShield()
	{
		GA.API.Design.NewEvent("inGame:pwup:Shield");
		powerUpEffects.ActivateShieldEffect ();
		bShield = true;

	}
	public void StopShield()
	{
		powerUpEffects.DisableShieldEffect();
		bShield = false;
	}

	public void StartTimer()
	{
		fTimeStart = Time.time;
	}

	public void ResumeTimer()
	{
		// Shifts the start so the elapsed time held at the last stop carries on. Example: started
		// at 10, stopped at 25 and resumed at 40 gives a start of 25, still 15 seconds elapsed.
		fTimeStart = Time.time - (fTimeEnd - fTimeStart);
	}

	public void StopTimer()
	{
		fTimeEnd = Time.time;
	}


}
