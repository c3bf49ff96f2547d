using UnityEngine;

/// <summary>
/// Popup with a title, a text and an OK button that runs onOKButtonClick and closes it.
/// </summary>
public class TipPanel : KUIContent
{
    public delegate void OKButtoClickDelegate();
    public OKButtoClickDelegate onOKButtonClick;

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

    public void HideButton()
    {
        transform.Find("OKButton").gameObject.SetActive(false);
    }

    public void OnOKButtonClick()
    {
        if (onOKButtonClick != null)
        {
            onOKButtonClick();
        }
        ClosePop();
    }
}
