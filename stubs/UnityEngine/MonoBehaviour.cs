// Stand-in for UnityEngine.MonoBehaviour: a script component; its message methods are called by name (see Engine).
using System.Collections;

namespace UnityEngine
{
	public abstract class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, frame = Engine.frame };
			c.stack.Push(routine);
			c.Step();
			if (!c.done)
				Engine.coroutines.Add(c);
			return c;
		}
	}
}
