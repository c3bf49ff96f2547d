/*
 * Queues notice texts and shows them one at a time. A push starts the display only when nothing is
 * showing. Update counts down the current notice, then shows the next one or hides the label once
 * the queue is empty. Init must run before the first push, because it creates the label.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows pushed notices one after another on the label of its "Notice" child, each for NOTICE_FRAMES frames.
/// </summary>
public class NoticeManager : MonoBehaviour
{
    public static NoticeManager Instance { get; set; }

    private const int NOTICE_FRAMES = 60;

    private Queue<string> notices = new Queue<string>();

    private UILabel label;

    /// <summary>
    /// Zero means no notice is on screen; ShowNext sets it to NOTICE_FRAMES.
    /// </summary>
    private int framesLeft;

    public void Init()
    {
        GameObject notice = new GameObject("Notice");
        notice.transform.parent = transform;
        label = notice.AddComponent<UILabel>();
        notice.SetActive(false);
    }

    public void pushNotice(string text)
    {
        notices.Enqueue(text);
        if (framesLeft == 0)
        {
            ShowNext();
        }
    }

    public void PushNoticeList(List<string> list)
    {
        foreach (string text in list)
        {
            pushNotice(text);
        }
    }

    void Update()
    {
        // The count is decremented before the test: after ShowNext sets 60, the 60th Update
        // reaches zero and moves on.
        if (framesLeft > 0 && --framesLeft == 0)
        {
            ShowNext();
        }
    }

    private void ShowNext()
    {
        if (notices.Count == 0)
        {
            label.gameObject.SetActive(false);
            return;
        }
        string text = notices.Dequeue();
        label.text = text;
        label.gameObject.SetActive(true);
        framesLeft = NOTICE_FRAMES;
        Debug.Log("Notice: " + text);
    }
}
