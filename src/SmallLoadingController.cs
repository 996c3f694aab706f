/*
 * Animates a loading label whose dots cycle through ".", "..", "..." and empty every two seconds.
 * Show and Hide replace the base versions and just toggle the flag and the GameObject.
 */
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class SmallLoadingController : BaseMenu
{
	public UILabel fntPoints;
	private float fTime;
	
	private void Update()
	{
		fTime+=Time.deltaTime;
		
		// The timer wraps at 2 seconds, giving four steps of half a second each.
		if(fTime > 2)
		{
			fTime = 0;
		}
		
		if(fTime > 1.5f)
		{
			fntPoints.text = string.Empty;
		}
		else if(fTime > 1)
		{
			fntPoints.text = "...";
		}
		else if(fTime > 0.5f)
		{
			fntPoints.text = "..";
		}
		else
		{
			fntPoints.text = ".";
		}
	}
	
	public override void Show()
	{
		bShowing = true;
		gameObject.SetActive(true);
		
		// Restarting the timer makes each show begin with a single dot.
		fTime = 0;
	}
	
	public override void Hide()
	{
		bShowing = false;
		gameObject.SetActive(false);
	}
}
