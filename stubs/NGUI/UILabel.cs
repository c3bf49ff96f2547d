// Stand-in for NGUI UILabel: holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; } = "";
}
