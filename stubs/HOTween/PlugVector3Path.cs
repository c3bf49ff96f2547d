// Stand-in for HOTween PlugVector3Path: a path tween value; the tween ends on its last point.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		internal readonly Vector3[] points;

		public PlugVector3Path(Vector3[] path, PathType pathType)
		{
			points = path;
		}
	}
}
