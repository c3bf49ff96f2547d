// Stand-in for HOTween EaseType and PathType.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInOutQuad,
		EaseInCubic,
		EaseInQuart
	}

	public enum PathType
	{
		Curved
	}
}
