// Replacement for the DOTween library (DG.Tweening): tweens that really run, advanced each frame by the
// engine stand-in from the value at the tween's start to its end value, with relative ends, loops
// (Yoyo plays back), unscaled time, sequences and onComplete. Default ease: out-quad.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum LoopType { Restart, Yoyo }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public abstract class Tween
	{
		public TweenCallback onComplete;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool relative, unscaled, begun;

		internal abstract void Begin();
		internal abstract void Apply(float progress);

		// Moves the tween to a time since its start; true once every loop has played.
		internal bool Goto(float time)
		{
			if (!begun)
			{
				begun = true;
				Begin();
			}
			bool done = loops >= 0 && time >= duration * loops;
			int loop = done ? loops - 1 : duration > 0 ? (int)(time / duration) : 0;
			float progress = done || duration <= 0 ? 1 : (time - loop * duration) / duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) progress = 1 - progress;
			Apply(progress);
			return done;
		}
	}

	public class Tweener : Tween
	{
		internal Func<Action<float>> start;
		Action<float> apply;
		internal override void Begin() { apply = start(); }
		internal override void Apply(float progress) { apply(progress * (2 - progress)); }
	}

	public class Sequence : Tween
	{
		List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		float lastStart;

		public Sequence Append(Tween t) { return Insert(duration, t); }
		public Sequence Join(Tween t) { return Insert(lastStart, t); }
		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.tweens.Remove(t);
			items.Add(new KeyValuePair<float, Tween>(atPosition, t));
			lastStart = atPosition;
			duration = Math.Max(duration, atPosition + t.duration * Math.Max(t.loops, 1));
			return this;
		}
		public float Duration() { return loops < 0 ? float.PositiveInfinity : duration * loops; }

		internal override void Begin() { }
		internal override void Apply(float progress)
		{
			float time = progress * duration;
			foreach (var item in items)
				if (time >= item.Key || item.Value.begun) item.Value.Goto(Math.Max(0, time - item.Key));
		}
	}

	public static class DOTween
	{
		internal static List<Tween> tweens = new List<Tween>();

		/// <summary>
		/// All three arguments are ignored and nothing is set, unlike DOTween, whose Init applies
		/// them as recycling, safe-mode and log settings.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in tweens.ToList())
			{
				t.elapsed += t.unscaled ? unscaledDeltaTime : deltaTime;
				if (!t.Goto(t.elapsed)) continue;
				tweens.Remove(t);
				t.onComplete?.Invoke();
			}
		}

		internal static Tweener Make<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			Tweener tweener = new Tweener { duration = duration };
			tweener.start = () =>
			{
				T from = getter(), to = tweener.relative ? add(from, endValue) : endValue;
				return p => setter(lerp(from, to, p));
			};
			tweens.Add(tweener);
			return tweener;
		}

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, Vector3.Lerp, (a, b) => a + b);
		}

		public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
		{
			return Make(() => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration, Mathf.Lerp, (a, b) => a + b);
		}

		public static Sequence Sequence()
		{
			Sequence sequence = new Sequence();
			tweens.Add(sequence);
			return sequence;
		}
	}

	public static class TweenExtensions
	{
		public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

		/// <summary>
		/// snapping is ignored here and in DOMoveX and DOMoveY; in DOTween, true rounds the values
		/// to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => t.position, v => t.position = v, endValue, duration);
		}
		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration, Mathf.Lerp, (a, b) => a + b);
		}
		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration, Mathf.Lerp, (a, b) => a + b);
		}
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			// The Euler angles are blended one by one, so going from 350 to 10 degrees turns back
			// through 340 degrees, where DOTween's default mode takes the shorter 20-degree turn.
			return DOTween.Make(() => t.eulerAngles, v => t.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, Vector3.Lerp, (a, b) => a + b);
		}
		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return DOTween.To(() => t.localScale, v => t.localScale = v, Vector3.one * endValue, duration);
		}
		public static Tweener DOScaleY(this Transform t, float endValue, float duration)
		{
			return DOTween.Make(() => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration, Mathf.Lerp, (a, b) => a + b);
		}

		// Moves the transform to random points around where it stood, by up to strength (shrinking with
		// fadeOut), and back there at the end.
		public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			// vibrato and randomness are ignored: each frame picks a new direction in the XY plane
			// at any angle, where DOTween uses vibrato for the number of shakes and randomness to
			// limit the angle.
			return DOTween.Make(() => t.position, v => t.position = v, Vector3.zero, duration, (from, unused, p) =>
			{
				if (p >= 1) return from;
				float angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad, size = strength * (fadeOut ? 1 - p : 1);
				return from + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * size;
			}, (a, b) => a);
		}
	}
}
