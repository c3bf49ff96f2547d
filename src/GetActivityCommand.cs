/*
 * Handles the login activity reply: keeps the registration day in a static field, then raises the
 * new-player tip and login reward events.
 */
using PureMVC.Interfaces;

public class GetActivityCommand : BaseCommand
{
    public static int registDay;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        Activity.HPAccLoginInfoRet ret = ProtoBuf.Serializer.Deserialize<Activity.HPAccLoginInfoRet>(packet.generateStream());
        registDay = ret.registDay;
        // Dispatched after registDay is set, so listeners already read the new day.
        modelManager.Dispach("NEW_PLAYER_ACT_TIPS", null);
        KEventArgs e = new KEventArgs();
        e.Set("loginNewMcStatus", ret.loginNewMcStatus);
        modelManager.Dispach("SHOW_LOGIN_REWARDS_NEW_MC", e);
    }
}
