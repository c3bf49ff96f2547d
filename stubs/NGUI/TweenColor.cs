// Stand-in for NGUI TweenColor: records the direction it was last played in (1 forward, -1 reverse, 0 never).
using UnityEngine;

public class TweenColor : MonoBehaviour
{
	public int direction { get; private set; }

	public void PlayForward()
	{
		direction = 1;
	}

	public void PlayReverse()
	{
		direction = -1;
	}
}
