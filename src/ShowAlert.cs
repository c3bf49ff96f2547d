/*
 * When the notification body is a Params with a "text" string, loads the alert prefab, attaches it
 * under the first UIRoot and shows the text; a null body or missing text does nothing.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class ShowAlert : BaseCommand
{
    public new const string NAME = "ShowAlert";

    private const string ALERT_PATH = "UI/Alert";

    public ShowAlert()
    {
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        if (notification.Body != null)
        {
            Params _params = notification.Body as Params;
            string _text = _params.Get("text") as string;

            if (_text != null)
            {
                GameObject alert = assetManager.GetGameObject(ALERT_PATH, true);
                UIRoot root = UIRoot.list[0];
                alert.transform.parent = root.transform;
                // Assigning transform.parent keeps the world scale, so localScale is reset to one
                // under the UI root.
                alert.transform.localScale = Vector3.one;
                Alert component = alert.GetComponent<Alert>();
                component.Show(_text, 1);
            }
        }
    }
}
