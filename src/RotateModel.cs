/*
 * Lets the player spin a model about its vertical axis by dragging with the mouse, and turns it
 * slowly when it isn't being dragged. A drag starts only when a press raycasts from the interface
 * camera onto this object's own collider. Each frame of the drag turns the model by the horizontal
 * mouse movement since the last frame.
 */
using Mitaza.Utils;
using UnityEngine;

public class RotateModel : MonoBehaviour {
	
	/// <summary>
	/// Idle rotation in degrees added every frame, so the speed depends on frame rate.
	/// </summary>
	private float fSpeed = 0.2f;
	private bool bDragging;
	private float lastX;
	private float deltaX;
	
	public Camera interfaceCamera;
	
	private void OnEnable()
	{
		// Each time the object is enabled it faces 180 degrees about y.
		transform.localEulerAngles = new Vector3(0, 180, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit rayHit;
			
			Ray ray2 = interfaceCamera.ScreenPointToRay(Input.mousePosition);
			// The nearest collider under the pointer must belong to this exact GameObject; a hit
			// on a child's collider does not start a drag.
			if (Physics.Raycast(ray2, out rayHit))
			{
				if(rayHit.transform.gameObject == gameObject)
				{
					bDragging = true;
					lastX = Input.mousePosition.x;
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(bDragging)
			{
				// Moving the mouse 10 pixels to the left gives deltaX 10 and turns the model 10
				// degrees; one pixel counts as one degree.
				deltaX = lastX - Input.mousePosition.x;
				transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + deltaX, 0);
				
				lastX = Input.mousePosition.x;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			bDragging = false;
		}
		
		if(!bDragging)
		{
			transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + fSpeed, 0);
		}
	}
}
