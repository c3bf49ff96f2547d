using System;
using UnityEngine;

/// <summary>
/// A short message on its "Label" child; the object destroys itself after the given seconds.
/// </summary>
public class Alert : MonoBehaviour
{
    private DateTime endTime = DateTime.MaxValue;

    public void Show(string text, int duration)
    {
        transform.Find("Label").GetComponent<UILabel>().text = text;
        endTime = DateTime.Now.AddSeconds(duration);
    }

    void Update()
    {
        if (DateTime.Now >= endTime)
        {
            Destroy(gameObject);
        }
    }
}
