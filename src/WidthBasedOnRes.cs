/*
 * Sets the x scale, or both x and y when bSquare is set, to the screen width in virtual units
 * minus offset, clamped to at least 1.
 */
using UnityEngine;

public class WidthBasedOnRes : MonoBehaviour {
	public int offset;
	public bool bSquare = false;
	// Use this for initialization
	void Start () {
		// Here offset is subtracted after scaling, so a 1280-unit-wide screen with offset 40 gives
		// 1240.
		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * (float)Screen.width - offset;
		if(fScreen < 1)
		{
			fScreen = 1; //minmum with	
		}
		
		if(!bSquare)
		{
			transform.localScale = new Vector3(fScreen , transform.localScale.y, transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3(fScreen , fScreen, transform.localScale.z);
		}
	}
}
