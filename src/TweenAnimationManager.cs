/*
 * Holds a serializable list of TweenAnimation entries and forwards Play, Update and IsPlaying to
 * each non-null one; Play acts only at runtime.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TweenAnimationManager
{
	public List<TweenAnimation> animations = new List<TweenAnimation>();

	public void Play()
	{
		if (Application.isPlaying==true)
		{
			for (int a=0;a<animations.Count;++a)
			{
				if (animations[a]!=null)
				{	
					animations[a].Play();
				}
			}
		}
	}

	public void Update()
	{
		for (int a=0;a<animations.Count;++a)
		{
			if (animations[a]!=null)
			{	
				animations[a].update();
			}
		}
	}

	public bool IsPlaying()
	{
		bool isPlaying=false;
		for (int a=0;a<animations.Count;++a)
		{
			if (animations[a]!=null)
			{	
				// A null entry keeps the previous result, which is still false because the loop
				// stops at the first true.
				isPlaying=animations[a].IsPlaying();
			}
			if (isPlaying) break;
		}
		return isPlaying;
	}
}
