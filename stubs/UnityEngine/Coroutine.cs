// Stand-in for UnityEngine.Coroutine: a running routine, stepped once a frame; a yielded WWW or Coroutine holds it
// until done, a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal int frame;
		internal bool done;

		internal void Step()
		{
			while (!done)
			{
				if ((wait is WWW w && !w.isDone) || (wait is Coroutine c && !c.done))
					return;
				wait = null;
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
				}
				else if (top.Current is IEnumerator nested)
					stack.Push(nested);
				else
				{
					wait = top.Current;
					return;
				}
			}
		}
	}
}
