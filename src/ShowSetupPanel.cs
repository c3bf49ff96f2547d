/*
 * Opens the hook setting popup through UIManager with no parameters; the notification body is not
 * read.
 */
using PureMVC.Interfaces;
using UnityEngine;


public class ShowSetupPanel : BaseCommand
{
    public new const string NAME = "ShowSetupPanel";

    public ShowSetupPanel()
    {
    }
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        GameObject hookObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.HookSetting], false);
        UIManager.Instance.PopUI(hookObj, null);
    }
}
