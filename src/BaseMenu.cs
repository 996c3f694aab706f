/*
 * Base for menus that animate in and out with a list of NGUI tweens and then turn their GameObject
 * off once the hide animation has had time to finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseMenu : MonoBehaviour 
{
	/// <summary>
	/// True from Show until Hide. Other controllers read it to decide which menu gets the back key.
	/// </summary>
	public bool bShowing = false;
	public MainMenuController mainMenuController = null;
	/// <summary>
	/// Used both as the length of each tween and as the delay before Turnoff, so the object is
	/// turned off as the reverse animation ends.
	/// </summary>
	public float ANIM_DURATION = 0.5f;
	public List<UITweener> arrTweens;
	public virtual void Show () {
		// A Hide followed quickly by a Show would leave Turnoff pending, and it would switch off
		// the menu that was just opened.
		if (IsInvoking("Turnoff")) {
			CancelInvoke("Turnoff");
		}
		gameObject.SetActive(true);
		bShowing = true;
		foreach (UITweener tween in arrTweens) {
			tween.duration = ANIM_DURATION;
			tween.enabled = true;
			tween.Play(true);
		}
	}
	
	public virtual void Hide () {
		bShowing = false;
		foreach (UITweener tween in arrTweens) {
			tween.Play(false);
		}
		// Invoke waits in scaled time, so this delay follows Time.timeScale.
		Invoke("Turnoff", ANIM_DURATION);
	}
	
	public virtual void Turnoff () {
		gameObject.SetActive(false);
	}
}
