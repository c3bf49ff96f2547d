// Stand-in for NGUI UISprite: holds its sprite name and depth.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName { get; set; }

	public int depth { get; set; }
}
