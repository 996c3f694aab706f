/*
 * Sets the y scale, or both x and y when bSquare is set, to maxHeight minus offset, clamped to at
 * least 1.
 */
using UnityEngine;

public class HeightBasedOnRes : MonoBehaviour {

	public int offset;
	public bool bSquare = false;
	// Use this for initialization
	void Start () {
		// This uses only the fixed virtual height, so the result does not depend on the device
		// resolution.
		float fScreen = ((float)ExtrasGlobal.maxHeight - offset);
		if(fScreen < 1)
		{
			fScreen = 1; //minmum with	
		}
		
		if(!bSquare)
		{
			transform.localScale = new Vector3(transform.localScale.x , fScreen, transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3(fScreen , fScreen, transform.localScale.z);
		}
	}
}
