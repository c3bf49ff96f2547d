/*
 * Reads a player id from the Params body, sends the SEE_OTHER_PLAYER_INFO_C request with it and
 * starts a loading indicator keyed by that opcode.
 */
using PureMVC.Interfaces;
using UnityEngine;


public class SeeOtherPlayerInfo : BaseCommand
{
    public new const string NAME = "SeeOtherPlayerInfo";

    public SeeOtherPlayerInfo()
    {
    }

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Params _params = notification.Body as Params;
        Snapshot.HPSeeOtherPlayerInfo viewOtherPropertyInfo= new Snapshot.HPSeeOtherPlayerInfo(); 
        // The "ID" value must be a boxed int for this unboxing cast to succeed.
        viewOtherPropertyInfo.playerId = (int)_params.Get("ID");
        packetManager.sendProto((int)HP.code.SEE_OTHER_PLAYER_INFO_C, viewOtherPropertyInfo);
        LoadingMCManager.Instance.StartLoading(HP.code.SEE_OTHER_PLAYER_INFO_C.ToString());
    }
}
