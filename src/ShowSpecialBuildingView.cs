/*
 * Opens the special building popup through UIManager with no parameters; the notification body is
 * not read.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class ShowSpecialBuildingView : BaseCommand
{
    public new const string NAME = "ShowSpecialBuildingView";

    public ShowSpecialBuildingView()
    {
    }
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.SpecialBuilding], false);
        UIManager.Instance.PopUI(popupObj, null);
    }
}
