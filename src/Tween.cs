/*
 * Animates one eased value: LateUpdate advances a timer and turns it into a position tTime that
 * runs forward on even passes and backward on odd ones. calculateTween then applies the chosen
 * easing to the values that reset snapshotted. The result goes to the virtual tween method for
 * subclasses to use. After repeat passes the component disables itself and enables nextTween,
 * whose OnEnable resets it.
 */
using UnityEngine;

public enum TweenType
{
	Simple_Linear_Tweening,
	Quadratic_Easing_In,
	Quadratic_Easing_Out,
	Quadratic_Easing_In_Out,
	Cubic_Easing_In,
	Cubic_Easing_Out,
	Cubic_Easing_In_Out,
	Quartic_Easing_In,
	Quartic_Easing_Out,
	Quartic_Easing_In_Out,
	Quintic_Easing_In,
	Quintic_Easing_Out,
	Quintic_Easing_In_Out,
	Sinusoidal_Easing_In,
	Sinusoidal_Easing_Out,
	Sinusoidal_Easing_In_Out,
	Exponential_Easing_In,
	Exponential_Easing_Out,
	Exponential_Easing_In_Out,
	Circular_Easing_In,
	Circular_Easing_Out,
	Circular_Easing_In_Out,
	Elastic_Easing_In,
	Elastic_Easing_Out,
	Elastic_Easing_In_Out,
}

public class Tween
	: MonoBehaviour
{
	/// <summary>
	/// Used as the total change c added to startValue over one pass, not as a rate; reset copies it
	/// into tSpeed.
	/// </summary>
	public float speed = 1.0f;
	public float duration = 1.0f;
	/// <summary>
	/// The component disables once repeatCount reaches this, so 0 and 1 both give one forward pass,
	/// and 2 gives forward then backward.
	/// </summary>
	public int repeat = 0;
	public bool updateOnlyIfVisible = true;
	public float startValue = 0.0f;
	private float timeCount = 0.0f;
	protected int repeatCount = 0;
	/// <summary>
	/// Snapshots taken by reset; later edits to startValue or speed do not reach the formulas,
	/// while duration still sets pass length and the zero check.
	/// </summary>
	private float tStart = 0f;
	private float tSpeed = 0f;
	private float tDuration = 0f;
	private float tTime = 0f;
	protected bool playing = true;

	public TweenType type = TweenType.Simple_Linear_Tweening;
	public Tween nextTween = null;
	public GameObject otherObject = null; //if provided - get this object instead of gameObject

	void LateUpdate()
	{
		// A paused or off-screen tween does not advance its timer, so it resumes where it stopped.
		if (playing==false ||
		    (updateOnlyIfVisible==true && renderer!=null && renderer.isVisible==false))
			return;

		timeCount += Time.deltaTime;
		float f = 0.0f;
		// End of a pass: the overshoot is dropped and tTime snaps to an exact end, duration after
		// an odd count and 0 after an even one, so repeat 2 finishes back at the start value.
		if (timeCount > duration)
		{
			++repeatCount;
			
			tTime=(repeatCount%2==0)?0.0f:duration;
			f = calculateTween();
			timeCount = 0.0f;
			if (repeatCount >= repeat)
			{
				this.enabled = false;
			}
		}
		else
		{
			// Odd passes run backwards: with duration 2 and timeCount 0.5, tTime is 1.5.
			tTime=(repeatCount%2==0)?timeCount:duration-timeCount;
			f = calculateTween();
		}
		tween(f);

		// The hand-off happens only here, so Stop does not start nextTween.
		if ((enabled==false) && (nextTween))
		{
			nextTween.enabled = true;
		}
	}

	public void Play()
	{
		// Resuming keeps the timer; enabling a disabled component goes through OnEnable and
		// restarts from zero.
		if (this.enabled == true)
			playing = true;
		else
			this.enabled = true;
	}
	
	public void Pause()
	{
		playing = false;
	}
	
	public void Stop()
	{
		this.enabled = false;
	}

	void OnEnable()
	{
		playing = true;
		reset ();
	}

	void OnDisable()
	{
		playing = false;
	}

	/// <summary>
	/// Overrides should still call this base method, since the snapshot fields and timer are
	/// private to this class.
	/// </summary>
	public virtual void reset()
	{
		//override for more precise values
		tStart=startValue;
		tSpeed=speed;
		tDuration=duration;
		repeatCount = 0;
		timeCount = 0.0f;
	}

	protected virtual void tween(float factor)
	{
		
	}

	private float calculateTween()
	{
		// Zero duration would divide by zero, so the result jumps to 1 whatever startValue and
		// speed are.
		if (duration == 0.0f) return 1.0f;
		
		// Easing parameters: t elapsed, b start, c change, d duration; linear with t 0.5, b 0, c
		// 1, d 2 gives 0.25.
		float t=tTime,b=tStart,c=tSpeed,d=tDuration;
		float f = 0.0f;
		switch (type)
		{
		case TweenType.Simple_Linear_Tweening:
			f = c * t/d + b;
			break;
		case TweenType.Quadratic_Easing_In:
			t /= d;
			f = c*t*t + b;
			break;
		case TweenType.Quadratic_Easing_Out:
			t /= d;
			f = -c* t*(t-2f) + b;
			break;
		case TweenType.Quadratic_Easing_In_Out:
			// In-out variants scale t to 0..2 and join two halves at t = 1, each covering c/2.
			t /= d/2;
			if (t < 1.0f)
			{
				f = c/2*t*t + b;
			}
			else
			{
				--t;
				f = -c/2*(t*(t-2f) - 1f) + b;
			}
			break;
		case TweenType.Cubic_Easing_In:
			t /= d;
			f = c*t*t*t + b;
			break;
		case TweenType.Cubic_Easing_Out:
			t /= d;
			--t;
			f = c*(t*t*t + 1) + b;
			break;
		case TweenType.Cubic_Easing_In_Out:
			t /= d/2;
			if (t < 1.0f)
			{
				f = c/2*t*t*t + b;
			}
			else
			{
				t-=2;
				f = c/2*(t*t*t + 2f) + b;
			}
			break;
		case TweenType.Quartic_Easing_In:
			t /= d;
			f = c*t*t*t*t + b;
			break;
		case TweenType.Quartic_Easing_Out:
			t /= d;
			--t;
			f = -c* (t*t*t*t - 1) + b;
			break;
		case TweenType.Quartic_Easing_In_Out:
			t /= d/2;
			if (t < 1.0f)
			{
				f = c/2*t*t*t*t + b;
			}
			else
			{
				t-=2;
				f = -c/2*(t*t*t*t - 2f) + b;
			}
			break;
		case TweenType.Quintic_Easing_In:
			t /= d;
			f = c*t*t*t*t*t + b;
			break;
		case TweenType.Quintic_Easing_Out:
			t /= d;
			--t;
			f = c*(t*t*t*t*t + 1) + b;
			break;
		case TweenType.Quintic_Easing_In_Out:
			t /= d/2;
			if (t < 1.0f)
			{
				f = c/2*t*t*t*t*t + b;
			}
			else
			{
				t-=2;
				f = c/2*(t*t*t*t*t + 2f) + b;
			}
			break;
		case TweenType.Sinusoidal_Easing_In:
			f=-c* Mathf.Cos(t/d * (Mathf.PI/2f)) + c + b;
			break;
		case TweenType.Sinusoidal_Easing_Out:
			f= c * Mathf.Sin(t/d * (Mathf.PI/2f)) + b;
			break;
		case TweenType.Sinusoidal_Easing_In_Out:
			f=-c/2 * (Mathf.Cos(Mathf.PI*t/d) - 1f) + b;
			break;
		case TweenType.Exponential_Easing_In:
			// At t 0 this gives b plus c times 2^-10, about 0.001c, not exactly b.
			f=c * Mathf.Pow( 2, 10 * (t/d - 1f) ) + b;
			break;
		case TweenType.Exponential_Easing_Out:
			f=c * ( -Mathf.Pow( 2, -10 * t/d ) + 1f ) + b;
			break;
		case TweenType.Exponential_Easing_In_Out:
			t /= d/2;
			if (t < 1.0f)
			{
				f=c/2 * Mathf.Pow( 2, 10 * (t - 1f) ) + b;
			}
			else
			{
				--t;
				f=c/2 * ( -Mathf.Pow( 2, -10 * t) + 2f ) + b;
			}
			break;
		case TweenType.Circular_Easing_In:
			t /= d;
			f=-c * (Mathf.Sqrt(1f - t*t) - 1f) + b;
			break;
		case TweenType.Circular_Easing_Out:
			t /= d;
			t--;
			f=c * Mathf.Sqrt(1f - t*t) + b;
			break;
		case TweenType.Circular_Easing_In_Out:
			t /= d/2;
			if (t < 1.0f)
			{
				f=-c/2 * (Mathf.Sqrt(1f - t*t) - 1f) + b;
			}
			else
			{
				t-=2f;
				f=c/2 * (Mathf.Sqrt(1f - t*t) + 1f) + b;
			}
			break;
		case TweenType.Elastic_Easing_In:
		{
			float s=0;
			// Endpoints are returned exactly; otherwise amplitude a becomes c and phase s a
			// quarter of period p, 0.3 of d, so 0.075 for d 1.
			if (t == 0f) f = b;
			else
			{
				float tt=t / d;
				t /= d;
				if (tt == 1f) f = b + c;
				else
				{
					float p=d*0.3f;
					float a=0f;
					if (a == 0f || (c > 0 && a < c) || (c < 0 && a < -c))
					{
						a = c; s = p/4f;
					}
					else s = p/(2*Mathf.PI) * Mathf.Asin (c/a);

					float aa=-a;
					float x=2;
					float y=10;
					float d1=t-1f;
					t=d1;
					f=aa*Mathf.Pow(x,y * d1) * Mathf.Sin( (t*d-s)*(2*Mathf.PI)/ p ) + b;
				}
			}
		}
			break;
		case TweenType.Elastic_Easing_Out:
		{
			float s=0;
			if (t == 0f) f = b;
			else
			{
				float ts=t / d;
				t /= d;
				if (ts == 1f) f = b + c;
				else
				{
					float p=d*0.3f;
					float a=0f;
					if (a == 0f || (c > 0 && a < c) || (c < 0 && a < -c))
					{
						a = c; s = p/4;
					}
					else s = p/(2*Mathf.PI) * Mathf.Asin (c/a);
					f=a*Mathf.Pow(2,-10 * t) * Mathf.Sin( (t*d-s)*(2*Mathf.PI)/p ) + c + b;
				}
			}
		}
			break;
		case TweenType.Elastic_Easing_In_Out:
		{
			float s=0;
			if (t == 0f) f = b;
			else
			{
				float ts=t / (d/2);
				t /= d/2;
				if (ts == 2f) f = b + c;
				else
				{
					float p=d*(0.3f*1.5f);
					float a=0;
					if (a == 0f || (c > 0 && a < c) || (c < 0 && a < -c))
					{
						a = c; s = p/4;
					}
					else s = p/(2*Mathf.PI) * Mathf.Asin (c/a);
					if (t < 1f)
					{
						float aa=-.5f;
						float x=2;
						float y=10;
						float d1=t-1f;
						t=d1;
						f=aa*(a*Mathf.Pow(x,y * d1) * Mathf.Sin( (t*d-s)*(2*Mathf.PI)/p )) + b;
					}
					else
					{
						float aa=a;
						float x=2;
						float y=-10;
						float d1=t-1f;
						t=d1;
						f=aa*Mathf.Pow(x,y *d1) * Mathf.Sin( (t*d-s)*(2*Mathf.PI)/ p ) * .5f + c + b;
					}
				}
			}
		}
			break;
		}
		
		return f;
	}

	public GameObject GetObject()
	{
		GameObject go=gameObject;
		if (otherObject!=null) go=otherObject;
		return go;
	}

	/// <summary>
	/// Follows the nextTween chain, so a sequence counts as playing until its last link is
	/// disabled.
	/// </summary>
	public bool IsPlaying()
	{
		bool isPlaying=enabled;
		if (enabled==false && nextTween!=null)
		{
			isPlaying=nextTween.IsPlaying();
		}
		return isPlaying;
	}
}
