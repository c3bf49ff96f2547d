using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Changes the scene: shows the scene panel named by the "ID" of the notification's Params.
/// </summary>
public class MainContainMediator : Mediator
{
    public const string NAME = "MainContainMediator";
    public const string CHANGE_SCENE = "MainContainMediator.CHANGE_SCENE";

    public MainContainMediator() : base(NAME)
    {
    }

    public override string[] ListNotificationInterests()
    {
        return new string[] { CHANGE_SCENE };
    }

    public override void HandleNotification(INotification notification)
    {
        Params param = notification.Body as Params;
        GameObject scene = AssetManager.GetInstances().GetGameObject("Prefabs/" + param.Get("ID"), false);
        UIManager.Instance.PopUI(scene, param);
    }
}
