// Stand-in for HOTween Tweener: one running tween.
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		internal readonly object target;
		internal readonly int endFrame;
		readonly TweenParms parms;

		internal Tweener(object target, int endFrame, TweenParms parms)
		{
			this.target = target;
			this.endFrame = endFrame;
			this.parms = parms;
		}

		internal void Complete()
		{
			// Values jump straight to their end values here, once the end frame is reached;
			// HOTween instead moves them on every update along the tween's ease.
			foreach (KeyValuePair<string, object> prop in parms.props)
			{
				object value = prop.Value is PlugVector3Path path ? path.points[path.points.Length - 1] : prop.Value;
				PropertyInfo p = target.GetType().GetProperty(prop.Key);
				if (p != null)
					p.SetValue(target, value);
				else
					target.GetType().GetField(prop.Key).SetValue(target, value);
			}
			if (parms.onComplete != null)
				Engine.Run(() => parms.onComplete());
		}
	}
}
