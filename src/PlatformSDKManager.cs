/*
 * A MonoBehaviour that exposes a settable static Instance and has no other members.
 */
using UnityEngine;

public class PlatformSDKManager : MonoBehaviour
{
    public static PlatformSDKManager Instance { get; set; }
}
