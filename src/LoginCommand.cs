using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// With Params it sends the login; with the server's reply it fills the models and shows the create-role screen
/// when there is no main role, else the main page.
/// </summary>
public class LoginCommand : BaseCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Params param = notification.Body as Params;
        if (param != null)
        {
            Player.HPLogin login = new Player.HPLogin();
            login.puid = param.Get("puid") as string;
            login.deviceId = param.Get("deviceId") as string;
            login.platform = param.Get("platform") as string;
            login.version = param.Get("version") as string;
            login.token = param.Get("token") as string;
            packetManager.sendProto((int)HP.code.LOGIN_C, login);
            return;
        }
        Packet packet = notification.Body as Packet;
        Player.HPLoginRet ret = ProtoBuf.Serializer.Deserialize<Player.HPLoginRet>(packet.generateStream());
        modelManager.GetModel<EquipModel>().SetEquips(ret.equipInfos);
        RoleModel roleModel = modelManager.GetModel<RoleModel>();
        roleModel.RoleInfos = ret.roleInfos;
        playerInfoModel.SetAttr(ret.attr);
        modelManager.GetModel<MailModel>().SetMails(ret.mails);

        UIManager.Instance.HidePanel(UIManager.UIType.Login);
        if (roleModel.mainRole == null)
        {
            UIManager.Instance.ShowPanel(UIManager.UIType.NewCreateRoleContent);
            return;
        }
        EldaRaSDK.UserId = ret.playerId.ToString();
        EldaRaSDK.NickName = roleModel.mainRole.name;
        EldaRaSDK.RoleLevel = roleModel.mainRole.level.ToString();
        UIManager.Instance.HidePanel(UIManager.UIType.Loading);
        UIManager.Instance.ShowPanel(UIManager.UIType.MainPage);
        // Sent once the main page listens, so its hints show what arrived.
        modelManager.Dispach("UserInfoAssmebli_M", null);
        modelManager.Dispach(MailModel.MAIL_REFRESH, null);
        KEventArgs missions = new KEventArgs();
        missions.Set("itemlist", ret.missions);
        modelManager.Dispach(DailyGiftPanel.MissionUpdata, missions);
    }
}
