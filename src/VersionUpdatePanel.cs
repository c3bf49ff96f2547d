/*
 * A popup whose OK button, wired in Awake, passes the URL last given to SetDownloadURL to the
 * onOKButtonClick delegate. Unlike TipPanel, it never closes itself.
 */
using UnityEngine;

/// <summary>
/// Forced update popup: OK hands the download URL to onOKButtonClick; the popup stays open.
/// </summary>
public class VersionUpdatePanel : KUIContent
{
    public delegate void OKButtoClickDelegate(string url);
    public OKButtoClickDelegate onOKButtonClick;
    private string downloadURL;

    public override void Awake()
    {
        base.Awake();
        UIEventListener.Get(transform.Find("OKButton").gameObject).onClick = delegate(GameObject go) { OnOKButtonClick(); };
    }

    public void SetTitle(string title)
    {
        transform.Find("Title").GetComponent<UILabel>().text = title;
    }

    public void SetContent(string content)
    {
        transform.Find("Content").GetComponent<UILabel>().text = content;
    }

    public void SetDownloadURL(string url)
    {
        downloadURL = url;
    }

    public void HideButton()
    {
        transform.Find("OKButton").gameObject.SetActive(false);
    }

    /// <summary>
    /// With no delegate set, a click does nothing. If SetDownloadURL was never called, the delegate
    /// receives null.
    /// </summary>
    public void OnOKButtonClick()
    {
        if (onOKButtonClick != null)
        {
            onOKButtonClick(downloadURL);
        }
    }
}
