// Stand-in for NGUI UIGrid: holds the reposition request.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public bool repositionNow { get; set; }
}
