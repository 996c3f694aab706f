/*
 * Waits 0.2 seconds after Start, then disables this object's UIAnchor, so the anchor only
 * positions the object once.
 */
using UnityEngine;

public class UIAnchorAndDisable : MonoBehaviour
{
	void Start ()
	{
		Invoke("DisableAnchor", 0.2f);
	}
	 
	void DisableAnchor()
	{
		GetComponent<UIAnchor> ().enabled =  false;
	}
	
}
