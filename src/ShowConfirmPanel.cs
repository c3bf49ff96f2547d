/*
 * Variant of ShowTipPanel that pops the confirm panel: base.Execute calls the overridden
 * PopUpPanel and applies title, text and OK settings, then this class adds an optional cancel
 * callback from "onCancelButtonClick".
 */
using PureMVC.Interfaces;
using UnityEngine;

public class ShowConfirmPanel : ShowTipPanel
{
    public new const string NAME = "ShowConfirmPanel";
    public ShowConfirmPanel()
    {
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        
        if (notification.Body != null)
        {
            Params _params = notification.Body as Params;

            object _cancelButtonClick = _params.Get("onCancelButtonClick");

            if (_cancelButtonClick != null)
            {
                (panel as ConfirmPanel).onCancelButtonClick = _cancelButtonClick as ConfirmPanel.CancelButtonClickDelegate;
            }
        }
    }

    protected override void PopUpPanel()
    {
        GameObject confirmPanelObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ConfirmPanel], false);
        UIManager.Instance.PopUI(confirmPanelObject, null);
        // Stored in panel so the base Execute and the cancel handling can configure the same
        // instance.
        panel = confirmPanelObject.GetComponent<ConfirmPanel>();
    }
}
