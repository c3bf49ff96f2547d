// Stand-in for UnityEngine.Input (only the touch setting).
namespace UnityEngine
{
	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
	}
}
