using PureMVC.Interfaces;

/// <summary>
/// The server's attribute push (coin, gold, smelt value) after anything that changes them.
/// </summary>
public class ConsumCommand : BaseCommand
{
    public const string ATTRIBUTE_REFRASH = "ConsumCommand.ATTRIBUTE_REFRASH";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        playerInfoModel.SetAttr(ProtoBuf.Serializer.Deserialize<Player.HPPlayerAttr>(packet.generateStream()));
        modelManager.Dispach(ATTRIBUTE_REFRASH, null);
    }
}
