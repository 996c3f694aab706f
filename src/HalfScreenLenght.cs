/*
 * Scales this object on x, or on x and y when bSquare is set, to half the screen width in virtual
 * units.
 */
using UnityEngine;

public class HalfScreenLenght : MonoBehaviour {
	public int offset;
	public bool bSquare = false;
	// Use this for initialization
	void Start () {
		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * ((float)Screen.width - offset);
		int iScreen = Mathf.RoundToInt(fScreen);
		iScreen /= 2;
		// offset is applied twice. With a 1280-unit-wide screen and offset 40: (1280 - 40) = 1240,
		// 1240 / 2 = 620, then 620 - 40 = 580.
		iScreen -= offset;
		if(iScreen < 1)
		{
			iScreen = 1; //minmum value	
		}
		
		if(!bSquare)
		{
			transform.localScale = new Vector3(iScreen , transform.localScale.y, transform.localScale.z);						
		}
		else
		{
			transform.localScale = new Vector3(iScreen , iScreen, transform.localScale.z);						
		}

	}
}
