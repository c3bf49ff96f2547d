using PureMVC.Interfaces;

public class RewardCommand : BaseCommand
{
    public static string FIRST_RECHARGE_GIFT = "RewardCommand.FIRST_RECHARGE_GIFT";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        Reward.HPFirstRechargeGiftRet ret = ProtoBuf.Serializer.Deserialize<Reward.HPFirstRechargeGiftRet>(packet.generateStream());
        modelManager.GetModel<ItemModel>().SetFirstRechargeGift(ret.status, ret.items);
        KEventArgs e = new KEventArgs();
        // Status 2 means the gift was already fetched, so the gift icon is shown for 0 and 1.
        e.Set("status", ret.status != 2);
        modelManager.Dispach(FIRST_RECHARGE_GIFT, e);
    }
}
