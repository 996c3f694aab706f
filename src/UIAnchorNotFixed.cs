/*
 * Positions this object once at the left or right screen edge, or at a fixed top or bottom height,
 * inset by offset.
 */
using UnityEngine;

public class UIAnchorNotFixed : MonoBehaviour {
	public enum ANCHOR{
		LEFT,
		RIGHT,
		TOP,
		DOWN,
		CENTER
	}
	
	public ANCHOR anchor;
	public float offset = 0f;
	
	void Start () {
		float fScreen = ((float)ExtrasGlobal.maxHeight / (float)Screen.height) * (Screen.width);
		// The width in virtual units: a 1280x720 screen gives 1280, so LEFT with offset 20 puts x
		// at -620.
		int iScreen = Mathf.RoundToInt(fScreen);
		
		switch(anchor)
		{
		case ANCHOR.LEFT:
			transform.localPosition = new Vector3(-iScreen/2.0f + offset, transform.localPosition.y, transform.localPosition.z);
			break;
		case ANCHOR.RIGHT:
			transform.localPosition = new Vector3(iScreen/2.0f - offset, transform.localPosition.y, transform.localPosition.z);
			break;
		case ANCHOR.TOP:
			// TOP and DOWN use a fixed ±480 and do not depend on the screen size. CENTER has no
			// case and leaves the position unchanged.
			transform.localPosition = new Vector3(transform.localPosition.x, 480 - offset, transform.localPosition.z);
			break;
		case ANCHOR.DOWN:
			transform.localPosition = new Vector3(transform.localPosition.x, -480 + offset, transform.localPosition.z);
			break;
		}			
	}
}
