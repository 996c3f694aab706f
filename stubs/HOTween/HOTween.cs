// Stand-in for the HOTween tween library: To moves the named properties of a target to their end
// values over the duration on the frame loop; IsTweening and Kill find the target's tweens.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();

		public TweenParms Prop(string propName, object endVal)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal List<KeyValuePair<string, object>> props;
		internal Dictionary<string, object> from = new Dictionary<string, object>();

		internal bool Advance(float dt)
		{
			if(target is Object && (Object)target == null)
				return false;
			elapsed += dt;
			float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
			foreach(KeyValuePair<string, object> prop in props)
			{
				PropertyInfo p = target.GetType().GetProperty(prop.Key);
				FieldInfo f = p == null ? target.GetType().GetField(prop.Key) : null;
				if(!from.ContainsKey(prop.Key))
					from[prop.Key] = p != null ? p.GetValue(target) : f.GetValue(target);
				object start = from[prop.Key], value = prop.Value;
				// Only Vector3 and float values are interpolated, and only linearly; a value of
				// any other type jumps to its end value on the first frame, while HOTween eases by
				// default and also tweens other types such as colors.
				if(value is Vector3)
					value = (Vector3)start + ((Vector3)value - (Vector3)start) * t;
				else if(value is float)
					value = (float)start + ((float)value - (float)start) * t;
				if(p != null)
					p.SetValue(target, value);
				else
					f.SetValue(target, value);
			}
			return t < 1;
		}
	}

	public static class HOTween
	{
		internal static List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Core.TweenRunner.Ensure();
			Tweener tweener = new Tweener { target = p_target, duration = p_duration, props = p_parms.props };
			tweens.Add(tweener);
			return tweener;
		}

		public static bool IsTweening(object p_target)
		{
			return tweens.Exists(t => t.target == p_target);
		}

		public static int Kill(object p_target)
		{
			return tweens.RemoveAll(t => t.target == p_target);
		}
	}
}

namespace Holoville.HOTween.Core
{
	/// <summary>The object that advances the tweens each frame.</summary>
	internal class TweenRunner : MonoBehaviour
	{
		static TweenRunner runner;

		internal static void Ensure()
		{
			if(runner == null)
			{
				runner = new GameObject("HOTween").AddComponent<TweenRunner>();
				DontDestroyOnLoad(runner.gameObject);
			}
		}

		void Update()
		{
			foreach(Tweener t in HOTween.tweens.ToArray())
				if(!t.Advance(Time.deltaTime))
					HOTween.tweens.Remove(t);
		}
	}
}
