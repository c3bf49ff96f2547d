/*
 * Sets an object active or inactive, doing nothing for null.
 */
using UnityEngine;

public class GameUtil
{
    public static void UpdateActive2Object(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }
}
