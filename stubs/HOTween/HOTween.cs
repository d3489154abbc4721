// Stand-in for the HOTween tweening asset (Holoville.HOTween): tweens really move the named field or
// property (Vector3, Color, Quaternion, float) of their target over time, driven by a component that the
// engine's frames update.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad, EaseInBack, EaseOutBack, EaseOutElastic, EaseOutExpo }
	public enum LoopType { Restart, Yoyo, YoyoInverse }
	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public class TweenParms
	{
		internal readonly List<Prop> props = new List<Prop>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal TweenDelegate.TweenCallback onStart, onComplete;

		public TweenParms Prop(string p_propName, object p_endValue, bool p_isRelative = false)
		{
			props.Add(new Prop { name = p_propName, end = p_endValue, relative = p_isRelative });
			return this;
		}
		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
		public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
		public TweenParms UpdateType(UpdateType p_updateType) { updateType = p_updateType; return this; }
		public TweenParms OnStart(TweenDelegate.TweenCallback p_function) { onStart = p_function; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal bool started;
		public bool isComplete { get; internal set; }
	}

	public static class HOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		static bool overwrite;
		static HOTweenComponent driver;

		static HOTween() { Player.Restarted += () => { tweens.Clear(); overwrite = false; }; }

		public static void EnableOverwriteManager(bool p_logWarnings) { overwrite = true; }

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (!driver)
			{
				GameObject g = new GameObject("HOTween");
				Object.DontDestroyOnLoad(g);
				driver = g.AddComponent<HOTweenComponent>();
			}
			Tweener t = new Tweener { target = p_target, duration = p_duration, parms = p_parms };
			tweens.Add(t);
			return t;
		}

		public static int Kill(object p_target)
		{
			return tweens.RemoveAll(t => t.target == p_target);
		}

		internal static void Update(float scaled, float unscaled)
		{
			foreach (Tweener t in tweens.ToArray())
			{
				if (t.isComplete) continue;
				if (t.target is Object o && !o) { tweens.Remove(t); continue; }
				t.elapsed += t.parms.updateType == UpdateType.TimeScaleIndependentUpdate ? unscaled : scaled;
				if (!t.started)
				{
					if (t.elapsed < t.parms.delay) continue;
					t.elapsed -= t.parms.delay;
					Begin(t);
					if (t.isComplete) continue;
				}
				int loops = t.parms.loops;
				bool done = t.duration <= 0 || (loops > 0 && t.elapsed >= t.duration * loops);
				int loop = t.duration <= 0 ? 0 : (int)(t.elapsed / t.duration);
				float part = done ? 1 : (t.elapsed - loop * t.duration) / t.duration;
				if (done) loop = Math.Max(loops, 1) - 1;
				bool back = t.parms.loopType != LoopType.Restart && loop % 2 == 1;
				float eased = back ? 1 - Ease(t.parms.ease, part) : Ease(t.parms.ease, part);
				if (back && t.parms.loopType == LoopType.Yoyo) eased = Ease(t.parms.ease, 1 - part);
				foreach (Prop p in t.parms.props) p.Apply(t.target, eased);
				if (done)
				{
					t.isComplete = true;
					tweens.Remove(t);
					t.parms.onComplete?.Invoke();
				}
			}
		}

		static void Begin(Tweener t)
		{
			t.started = true;
			if (overwrite)
				foreach (Tweener other in tweens.ToArray())
					if (other != t && other.started && other.target == t.target)
					{
						other.parms.props.RemoveAll(p => t.parms.props.Exists(q => q.name == p.name));
						if (other.parms.props.Count == 0) tweens.Remove(other);
					}
			foreach (Prop p in t.parms.props) p.Capture(t.target);
			t.parms.onStart?.Invoke();
		}

		static float Ease(EaseType e, float t)
		{
			const float s = 1.70158f;
			switch (e)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInBack: return t * t * ((s + 1) * t - s);
				case EaseType.EaseOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				case EaseType.EaseOutElastic:
					if (t <= 0 || t >= 1) return t;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
				default: return -t * (t - 2);
			}
		}
	}

	internal class Prop
	{
		internal string name;
		internal object end;
		internal bool relative;
		object from, to;

		internal void Capture(object target)
		{
			from = Get(target);
			if (end is PlugVector3X px)
			{
				Vector3 v = (Vector3)from;
				v.x = relative ? v.x + px.endX : px.endX;
				to = v;
			}
			else if (relative) to = Add(from, end);
			else to = end;
		}

		internal void Apply(object target, float t)
		{
			object v;
			if (from is Vector3 a) v = Vector3.Lerp(a, (Vector3)to, t);
			else if (from is Color c) v = Color.Lerp(c, (Color)to, t);
			else if (from is Quaternion q) v = Quaternion.Lerp(q, (Quaternion)to, t);
			else v = Convert.ToSingle(from) + (Convert.ToSingle(to) - Convert.ToSingle(from)) * t;
			if (end is PlugVector3X)
			{
				Vector3 now = (Vector3)Get(target);
				now.x = ((Vector3)v).x;
				v = now;
			}
			Set(target, v);
		}

		static object Add(object a, object b)
		{
			if (a is Vector3 v) return v + (Vector3)b;
			return Convert.ToSingle(a) + Convert.ToSingle(b);
		}

		object Get(object target)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}

		void Set(object target, object value)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			if (p != null) p.SetValue(target, value);
			else target.GetType().GetField(name).SetValue(target, value);
		}
	}
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	/// <summary>The object that the engine's frames update, which moves every tween.</summary>
	public class HOTweenComponent : MonoBehaviour
	{
		void Update() { HOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3X
	{
		internal readonly float endX;
		public PlugVector3X(float p_endVal) { endX = p_endVal; }
	}
}
