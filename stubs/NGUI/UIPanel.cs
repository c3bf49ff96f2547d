// Stand-in for NGUI UIPanel: holds its depth.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth { get; set; }
}
