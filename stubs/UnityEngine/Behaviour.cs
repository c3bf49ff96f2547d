// Stand-in for UnityEngine.Behaviour: a component that can be switched off (no Start or Update while off).
namespace UnityEngine
{
	public abstract class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
