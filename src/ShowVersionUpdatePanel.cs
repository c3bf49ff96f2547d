/*
 * Pops the version update panel and fills it from optional Params keys: title, text, a download
 * URL and an OK callback, with "hideButton" hiding its button. PopUpPanel runs before the body is
 * read so panel already holds the VersionUpdatePanel component; a null body leaves the panel with
 * its defaults.
 */
using PureMVC.Interfaces;
using UnityEngine;

public class ShowVersionUpdatePanel : BaseCommand
{
    public new const string NAME = "VERSION_UPDATE_PANEL";

    protected object panel;

    public ShowVersionUpdatePanel()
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
            // Each key is applied only when present with the expected type; a value that is not a
            // string reads as null and is skipped.
            string _downloadURL = _params.Get("downloadURL") as string;
            object _OKButtonClick = _params.Get("onOKButtonClick");

            if (_title != null)
            {
                (panel as VersionUpdatePanel).SetTitle(_title);
            }
            if (_text != null)
            {
                (panel as VersionUpdatePanel).SetContent(_text);
            }
            if (_downloadURL != null)
            {
                (panel as VersionUpdatePanel).SetDownloadURL(_downloadURL);
            }
            if (_OKButtonClick != null)
            {
                (panel as VersionUpdatePanel).onOKButtonClick = _OKButtonClick as VersionUpdatePanel.OKButtoClickDelegate;
            }
            // Any non-null "hideButton" value hides the button, whatever its content.
            if (_params.Get("hideButton") != null)
            {
                (panel as VersionUpdatePanel).HideButton();
            }

        }
    }

    protected virtual void PopUpPanel()
    {
        GameObject versionUpdatePanelObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.VersionUpdatePanel], false);
        UIManager.Instance.PopUI(versionUpdatePanelObject, null);
        panel = versionUpdatePanelObject.GetComponent<VersionUpdatePanel>();
    }
}
