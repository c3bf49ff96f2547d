// Stand-in for NGUI TypewriterEffect: a behaviour that is only switched on.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
}
