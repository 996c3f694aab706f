/*
 * Places this object horizontally at one of iAmount evenly spaced slots across the screen width,
 * measured in virtual units.
 */
using UnityEngine;

public class DivHorizontalSize : MonoBehaviour {
	public int myPos = 0;
	public int Offset = 0;
	public int iAmount = 2;
	// Use this for initialization
	void Start () { 
		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * ((float)Screen.width - Offset);
		int iScreen = Mathf.RoundToInt(fScreen);

		// position 
		float pos = (float)((-iScreen / 2) + (iScreen / (iAmount + 2)) * (myPos + 1));
		if(pos > 0){
			pos += Offset;
		}else{
			pos -= Offset;
		}
			
		transform.localPosition = new Vector3(pos , transform.localPosition.y , transform.localPosition.z);		
	}
}
