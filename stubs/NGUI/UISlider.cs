// Stand-in for NGUI UISlider: holds its value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value { get; set; }
}
