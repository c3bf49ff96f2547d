/*
 * Pops a tip panel and configures it from the optional Params keys "title", "text",
 * "onOKButtonClick" and "hideButton". Execute calls the virtual PopUpPanel first so panel holds
 * the new component before any setting is applied; subclasses can override PopUpPanel to show a
 * different panel.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class ShowTipPanel : BaseCommand
{
    public new const string NAME = "ShowTipPanel";
    protected object panel;

    public ShowTipPanel()
    {
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        PopUpPanel();
        
        if (notification.Body != null)
        {
            Params _params = notification.Body as Params;

            string _title = _params.Get("title") as string;
            string _text = _params.Get("text") as string;
            // A callback of another delegate type becomes null through the as cast and is not
            // assigned.
            object _OKButtonClick = _params.Get("onOKButtonClick");

            if (_title != null)
            {
                (panel as TipPanel).SetTitle(_title);
            }
            if (_text != null)
            {
                (panel as TipPanel).SetContent(_text);
            }
            if (_OKButtonClick != null)
            {
                (panel as TipPanel).onOKButtonClick = _OKButtonClick as TipPanel.OKButtoClickDelegate;
            }
            // Any non-null value under "hideButton", even false, hides the button.
            if (_params.Get("hideButton") != null)
            {
                (panel as TipPanel).HideButton();
            }

        }
    }

    protected virtual void PopUpPanel()
    {
        GameObject tipPanelObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.TipPanel], false);
        UIManager.Instance.PopUI(tipPanelObject, null);
        panel = tipPanelObject.GetComponent<TipPanel>();
    }
}
