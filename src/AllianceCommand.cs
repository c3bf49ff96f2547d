/*
 * Handles the alliance enter reply by only ending the loading indicator named "AllianceCommand".
 */
using PureMVC.Interfaces;

public class AllianceCommand : BaseCommand
{
    public static string LOADING_NAME = "AllianceCommand";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        LoadingMCManager.Instance.EndLoading(LOADING_NAME);
    }
}
