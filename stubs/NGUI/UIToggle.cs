// Stand-in for NGUI UIToggle: holds whether it is on.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value { get; set; }
}
