// Stand-in for NGUI UIButton: holds its normal sprite name.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite { get; set; }
}
