/*
 * Handles the forge replies by opcode. Each reply is deserialized, then the equipment model and
 * the screens are updated in turn. An opcode outside the three cases changes nothing, but the
 * loading indicator is still ended.
 */
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// Replies to the forge requests: 5018 refresh, 5020 smelt (opens the forge), 5022 create.
/// </summary>
public class EquipOprCommand : BaseCommand
{
    public static string SMELT_SELECTED_EQUIPS = "EquipOprCommand.SMELT_SELECTED_EQUIPS";
    public static string EQUIP_REFRASHED = "EquipOprCommand.EQUIP_REFRASHED";
    public static string EQUIP_CREATED = "EquipOprCommand.EQUIP_CREATED";
    public static string EQUIP_LOADINGNAME = "EquipOprCommand";

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        KEventArgs e = new KEventArgs();
        switch (packet.getOpcode())
        {
            case 5018:
                e.Set("PROTO_VO", ProtoBuf.Serializer.Deserialize<EquipOpr.HPEquipSmeltInfoRet>(packet.generateStream()));
                // A refresh only passes the reply to listeners as "PROTO_VO"; the model is not
                // changed.
                modelManager.Dispach(EQUIP_REFRASHED, e);
                break;
            case 5020:
                EquipOpr.HPEquipSmeltInfoRet smelt = ProtoBuf.Serializer.Deserialize<EquipOpr.HPEquipSmeltInfoRet>(packet.generateStream());
                // The smelted pieces leave the model before the forge screen opens, so the screen
                // already sees the bag without them.
                modelManager.GetModel<EquipModel>().RemoveEquips(smelt.smeltedIds);
                Params param = new Params();
                param.Set("PROTO_VO", smelt);
                // fresh is false, so a forge copy that still exists is reused rather than made
                // again.
                UIManager.Instance.PopUI(assetManager.GetGameObject("Prefabs/EquipBuildingUIContent", false), param);
                break;
            case 5022:
                EquipOpr.HPEquipCreateRet created = ProtoBuf.Serializer.Deserialize<EquipOpr.HPEquipCreateRet>(packet.generateStream());
                // Stored first, replacing any piece with the same id, so that listeners of
                // EQUIP_CREATED already find it in the model.
                modelManager.GetModel<EquipModel>().AddEquip(created.equipInfo);
                e.Set("PROTO_VO", created);
                modelManager.Dispach(EQUIP_CREATED, e);
                break;
        }
        // Runs after every opcode.
        LoadingMCManager.Instance.EndLoading(EQUIP_LOADINGNAME);
    }
}
