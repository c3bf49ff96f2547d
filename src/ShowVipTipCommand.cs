/*
 * Pops the VIP window through UIManager and keeps its popVIPwindows component in _popVIPwindows.
 * PopUpPanel is virtual, so a subclass can show a different window while reusing Execute.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class ShowVipTipCommand : BaseCommand
{
    public new const string NAME = "ShowVipTipCommand";
    public const string CONTENT = "ShowVipTipCommand_Content";
    public const string TITLE = "ShowVipTipCommand_Title";

    private popVIPwindows _popVIPwindows;

    public ShowVipTipCommand()
    {
     
 
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        PopUpPanel();

        if (notification.Body != null)
        {
            // The body is cast to Params, but none of its values are applied to the window here.
            Params _params = notification.Body as Params;
        }
    }

    protected virtual void PopUpPanel()
    {
        GameObject PopVIPwindowObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.popVIPwindows], false);
        UIManager.Instance.PopUI(PopVIPwindowObject, null);
        _popVIPwindows = PopVIPwindowObject.GetComponent<popVIPwindows>();
    }
    
}
