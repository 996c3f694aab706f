/*
 * Each time this object is enabled, it shrinks itself uniformly so that a width fits the screen
 * width in virtual units minus offset.
 */
using UnityEngine;

public class ParentLengthBasedOnRes : MonoBehaviour {
	public int offset;
	public UISprite sprite = null;
	public int lenght;
	// Use this for initialization
	void OnEnable () {
		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * ((float)Screen.width - offset);
		int iScreen = Mathf.RoundToInt(fScreen);
		// When a sprite is assigned, its x scale is the width that must fit. Otherwise the fixed
		// lenght value is used. Neither one ever causes scaling up.
		if(sprite != null)
		{
			if(sprite.transform.localScale.x > iScreen)
			{
				float fScale = ((float)iScreen/sprite.transform.localScale.x);
				transform.localScale = new Vector3(fScale , fScale, transform.localScale.z);
			}	
		}else if(lenght > iScreen)
		{
			// Example: with lenght 1600 and 1280 units available, the scale is 0.8 on both x and
			// y.
			float fScale = ((float)iScreen/(float)lenght);
			transform.localScale = new Vector3(fScale , fScale, transform.localScale.z);
		}
	}
}
