// Stand-in for HOTween: a tween sets its end values and calls OnComplete some frames later (duration x 30 frames,
// at least one), on the frame it ends; Engine.Frame steps it.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tween = new Tweener(target, Engine.frame + System.Math.Max(1, (int)System.Math.Round(duration * 30)), parms);
			tweens.Add(tween);
			return tween;
		}

		internal static void Step()
		{
			foreach (Tweener tween in tweens.ToArray())
			{
				if (tween.target is Object o && !o)
					tweens.Remove(tween);
				else if (Engine.frame >= tween.endFrame)
				{
					tweens.Remove(tween);
					tween.Complete();
				}
			}
		}
	}
}
