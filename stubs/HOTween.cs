// Stand-in for HOTween (Holoville.HOTween): tweens a named Vector3 field of its target over game time (a
// Vector3 given for a rotation is Euler angles), with a delay, EaseOutBounce or linear easing, and callbacks
// when a tween starts moving and when it completes. Sequences place tweens on one timeline.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Stubs;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Only two ease types exist here, and a tween with no Ease call runs linear, whereas HOTween
	/// offers many more and defaults to EaseOutQuad.
	/// </summary>
	public enum EaseType { Linear, EaseOutBounce }

	public class TweenParms
	{
		internal string field;
		internal Vector3 end;
		internal float delay;
		internal EaseType ease;
		internal TweenDelegate.TweenCallback onPlay, onComplete;

		/// <summary>
		/// A later Prop call replaces the earlier one here, so each tween moves one member, and
		/// Tick finds it only as a public field; HOTween keeps every Prop and tweens properties
		/// too.
		/// </summary>
		public TweenParms Prop(string name, Vector3 value) { field = name; end = value; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms Ease(EaseType type) { ease = type; return this; }
		public TweenParms OnPlay(TweenDelegate.TweenCallback callback) { onPlay = callback; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal TweenParms parms;
		internal float duration;
		internal double begin;
		bool moving;
		Vector3 start;

		// False once the tween is over.
		internal bool Tick(double now)
		{
			if (target is UnityEngine.Object o && o == null) return false;
			double elapsed = now - begin - parms.delay;
			if (elapsed < 0) return true;
			FieldInfo field = target.GetType().GetField(parms.field);
			if (!moving)
			{
				moving = true;
				object from = field.GetValue(target);
				start = from is Quaternion q ? q.eulerAngles : (Vector3)from;
				parms.onPlay?.Invoke();
			}
			float p = duration > 0 ? Mathf.Clamp01((float)(elapsed / duration)) : 1;
			Vector3 value = Vector3.Lerp(start, parms.end, parms.ease == EaseType.EaseOutBounce ? Bounce(p) : p);
			field.SetValue(target, field.FieldType == typeof(Quaternion) ? Quaternion.Euler(value) : (object)value);
			if (p < 1) return true;
			parms.onComplete?.Invoke();
			return false;
		}

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}

	public class Sequence
	{
		List<KeyValuePair<float, Tweener>> items = new List<KeyValuePair<float, Tweener>>();
		float length;

		public void Append(Tweener tween) { Insert(length, tween); }

		// The tween's own delay counts from where it stands.
		public void Insert(float time, Tweener tween)
		{
			HOTween.running.Remove(tween);
			items.Add(new KeyValuePair<float, Tweener>(time, tween));
			length = Math.Max(length, time + tween.parms.delay + tween.duration);
		}

		public void Play()
		{
			foreach (var item in items)
			{
				item.Value.begin = Engine.now + item.Key;
				HOTween.running.Add(item.Value);
			}
		}
	}

	public static class HOTween
	{
		internal static List<Tweener> running = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tween = new Tweener { target = target, duration = duration, parms = parms, begin = Engine.now };
			running.Add(tween);
			return tween;
		}

		public static void Kill(object target) { running.RemoveAll(t => t.target == target); }

		internal static void Tick()
		{
			foreach (Tweener tween in running.ToArray())
			{
				bool alive = false;
				Engine.Guard(() => alive = tween.Tick(Engine.now));
				if (!alive) running.Remove(tween);
			}
		}
	}
}
