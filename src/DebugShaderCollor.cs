using UnityEngine;

public class DebugShaderCollor : MonoBehaviour {	
	public Renderer r;
	// Use this for initialization
	void Start () {
		// Reading material creates a per-renderer material copy; throws if r is unassigned.
		NGUIDebug.Log(r.material.color.ToString());
	}
}
