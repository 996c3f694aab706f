/*
 * Startup object that initialises the PlayPhone plugin and then moves on to the loading scene.
 */
using UnityEngine;

public class LoadPlayPhone : MonoBehaviour
{
	void Start ()
	{
		// Both handlers are attached before Init so neither outcome is missed. The game continues
		// to SceneLoading whether or not initialisation succeeds.
		PlayPhone.Plugin.OnInit += () => {
			Debug.Log("Successfuly initialized PlayPhone");
			Application.LoadLevel("SceneLoading");
		};
		PlayPhone.Plugin.OnInitError += (string error) => {
			Debug.Log("Failed to initiale PlayPhone: " + error);
			Application.LoadLevel("SceneLoading");
		};
		Debug.Log("Initializing PlayPhone");
		PlayPhone.Plugin.Init();
	}
}
