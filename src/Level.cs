/*
 * Level scene object that, on Awake, additively loads the shared gameplay scene. Once that scene
 * has loaded, it starts the GameController found there.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour 
{
	public PlatformerAttributes playerAttributes = new PlatformerAttributes();
	public bool useLevelPlayerAttributes = false;
	
	private string sceneName;
	
	private void Awake() {
		StartCoroutine(LoadGameplay());
	}
	
	private IEnumerator LoadGameplay() {
		AsyncOperation async = Application.LoadLevelAdditiveAsync("SceneGameplay");
        yield return async;
		// The GameController object exists only after the additive load completes, so it is looked
		// up by name here rather than in Awake.
		GameObject.Find("GameController").GetComponent<GameController>().SequencialStart();
	}
}
