/*
 * Base for in-game panels: Show plays every tween in arrTweens forward and Hide plays them in
 * reverse, with bShowing recording which was called last.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseInGame : MonoBehaviour {
	
	public static float ANIM_DURATION = 0.5f;
	
	public bool bShowing = false;
	
	public InterfaceController interfaceController = null;
	
	public List<UITweener> arrTweens;
	
	public virtual void Show()
	{
		bShowing = true;
		foreach(UITweener tween in arrTweens)
		{
			// Only Show writes the shared static duration, so Hide reverses with whatever duration
			// each tween last received.
			tween.duration = ANIM_DURATION;
			tween.Play(true);
		}
	}
	
	public virtual void Hide()
	{
		bShowing = false;
		foreach(UITweener tween in arrTweens)
		{
			tween.Play(false);
		}
	}
}
