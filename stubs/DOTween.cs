// Stand-in for the DOTween library (DG.Tweening): tweens of a Vector2 that move on the engine's
// frames from the current value to the end value over the duration, with the ease.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	/// <summary>
	/// Tweens move only when PlayerLoop steps them, once per frame; the default ease is OutExpo,
	/// where DOTween's is OutQuad, and the start value is read when the tween is created, where
	/// DOTween reads it when the tween starts.
	/// </summary>
	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T pNewValue);
}

namespace DG.Tweening
{
	using DG.Tweening.Core;

	public enum Ease
	{
		Linear,
		OutExpo
	}

	public abstract class Tween
	{
		internal float m_Elapsed;
		internal float m_Duration;
		internal Ease m_Ease = Ease.OutExpo;
		internal bool m_Complete;

		internal abstract void Apply(float fraction);
	}

	public abstract class Tweener : Tween
	{
	}

	internal class Vector2Tweener : Tweener
	{
		private DOSetter<Vector2> m_Setter;
		private Vector2 m_Start;
		private Vector2 m_End;

		public Vector2Tweener(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			m_Setter = setter;
			m_Start = getter();
			m_End = endValue;
			m_Duration = duration;
		}

		internal override void Apply(float fraction)
		{
			m_Setter(new Vector2(m_Start.x + (m_End.x - m_Start.x) * fraction, m_Start.y + (m_End.y - m_Start.y) * fraction));
		}
	}

	public class DOTween
	{
		private static List<Tween> s_Active = new List<Tween>();

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			Vector2Tweener tween = new Vector2Tweener(getter, setter, endValue, duration);
			s_Active.Add(tween);
			return tween;
		}

		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in s_Active.ToArray())
			{
				tween.m_Elapsed += deltaTime;
				float t = tween.m_Duration <= 0f ? 1f : Math.Min(1f, tween.m_Elapsed / tween.m_Duration);
				if (t >= 1f)
				{
					tween.Kill(true);
				}
				else
				{
					tween.Apply(tween.m_Ease == Ease.OutExpo ? 1f - (float)Math.Pow(2.0, -10.0 * t) : t);
				}
			}
		}

		internal static void Finish(Tween tween, bool complete)
		{
			if (s_Active.Remove(tween) && complete)
			{
				tween.Apply(1f);
			}
			tween.m_Complete = tween.m_Complete || complete;
		}

		internal static void KillAll()
		{
			s_Active.Clear();
		}
	}

	public static class TweenExtensions
	{
		public static bool IsComplete(this Tween t)
		{
			return t.m_Complete;
		}

		public static void Kill(this Tween t, bool complete)
		{
			DOTween.Finish(t, complete);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			return t;
		}
	}
}
