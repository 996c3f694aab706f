/*
 * Loading-scene controller that asynchronously loads whatever scene the static NextScene names.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour
{	
	/// <summary>
	/// Callers set this before loading SceneLoading. It stays SceneMainMenu until something changes
	/// it.
	/// </summary>
	public static string NextScene = "SceneMainMenu";

    void Start ()
    {		
		// Resets time in case the previous scene left it paused or slowed.
		Time.timeScale = 1;
		if (NextScene != "SceneMainMenu") {
			DontDestroyOnLoad(gameObject);
		}
		StartLoading();
    }
	
	public void StartLoading () {
		StartCoroutine(Load());		
	}
	
	public IEnumerator Load () {
		AsyncOperation async = Application.LoadLevelAsync(NextScene);
        yield return async;
	}
}
