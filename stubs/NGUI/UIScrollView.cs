// Stand-in for NGUI UIScrollView: there is no layout here, so resetting the position has nothing to move.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}
