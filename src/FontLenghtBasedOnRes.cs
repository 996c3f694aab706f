/*
 * Sets the label's lineWidth to the screen width in virtual units minus offset.
 */
using UnityEngine;

public class FontLenghtBasedOnRes : MonoBehaviour {

	public int offset;
	
	// Use this for initialization
	void Start () {
		UILabel lbl = this.gameObject.GetComponent<UILabel>();

		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * ((float)Screen.width - offset);
		int iScreen = Mathf.RoundToInt(fScreen);
		// Clamps the result to at least 10, for example when offset is close to the full width.
		if(iScreen < 10)
		{
			iScreen = 10; //minmum linewith	
		}
		lbl.lineWidth = iScreen;
	}
}
