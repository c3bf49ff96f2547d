using UnityEngine;

public class CoolTimeManager : MonoBehaviour
{
    /// <summary>
    /// The class never assigns Instance; it stays null until set from outside.
    /// </summary>
    public static CoolTimeManager Instance { get; set; }
}
