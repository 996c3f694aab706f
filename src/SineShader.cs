/*
 * Feeds the level's elapsed time to a shader every time the object is about to render.
 */
using UnityEngine;

public class SineShader : MonoBehaviour 
{
	public int materialIndex = 0;
	
	void OnWillRenderObject ()
	{
	    if (renderer.isVisible) {
			// Writes seconds since level load into _LevelTime on the material at materialIndex.
			renderer.materials[materialIndex].SetFloat("_LevelTime", Time.timeSinceLevelLoad);
		}
	}
}
