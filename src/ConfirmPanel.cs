using UnityEngine;

/// <summary>
/// A TipPanel with a cancel button that runs onCancelButtonClick and closes it.
/// </summary>
public class ConfirmPanel : TipPanel
{
    public delegate void CancelButtonClickDelegate();
    public CancelButtonClickDelegate onCancelButtonClick;

    public override void Awake()
    {
        base.Awake();
        UIEventListener.Get(transform.Find("CancelButton").gameObject).onClick = delegate(GameObject go) { OnCancelButtonClick(); };
    }

    public void OnCancelButtonClick()
    {
        if (onCancelButtonClick != null)
        {
            onCancelButtonClick();
        }
        ClosePop();
    }
}
