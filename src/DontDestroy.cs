using UnityEngine;

public class DontDestroy : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		// Keeps this object when a new scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
}
