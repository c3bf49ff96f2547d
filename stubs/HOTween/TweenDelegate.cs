// Stand-in for HOTween TweenDelegate: the callback types.
namespace Holoville.HOTween
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
