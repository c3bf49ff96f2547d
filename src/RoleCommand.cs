/*
 * Routes role-related packets by opcode. 6003 is the role-creation result, and 6008 is decoded and
 * forwarded as a baptize event. 6006, 6010 and 6012 only raise events with no data, and 101 opens
 * a chat popup with the decoded message. Every packet, matched or not, ends with the RoleCommand
 * loading indicator being closed.
 */
using UnityEngine;
using Player;
using Proto;
using RoleOpr;
using Chat;

public class RoleCommand : PureMVC.Patterns.MacroCommand
{

    public const string ROLE_BAPTIZE_M = "RoleCommand.ROLE_BAPTIZE_M";
    public const string ROLE_REPLACE_M = "RoleCommand.ROLE_REPLACE_M";
    public const string LOADING_NAME = "RoleCommand";

    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);
        Packet package = notification.Body as Packet;

        switch (package.getOpcode())
        {
            
            case 6003:
                {
                    HPRoleCreateRet vo = ProtoBuf.Serializer.Deserialize<HPRoleCreateRet>(package.generateStream());
                    // On success the creation panel is swapped for the loading panel; on NameExsit
                    // a notice is pushed; any other status does nothing.
                    if ((int)HPRoleCreateRet.Status.Succ == vo.status)
                    {
                        UIManager.Instance.HidePanel(UIManager.UIType.NewCreateRoleContent);
                        UIManager.Instance.ShowPanel(UIManager.UIType.Loading);
                    }
                    else if ((int)HPRoleCreateRet.Status.NameExsit == vo.status)
                    {
                        NoticeManager.Instance.pushNotice(DataManager.Instance.parseLanSymbol("@NameAlreadyExists"));
                    }
                }
                break;
            case 6006:
                {
                    // Sent with null args, so listeners get no data.
                    ModelManager.Instance.Dispach(RoleModel.FIGHTING_ROLE, null);
                   
                }
                break;
            case 6008:
                {
                    
                    HPRoleBaptizeRet vo = ProtoBuf.Serializer.Deserialize<HPRoleBaptizeRet>(package.generateStream());
                    KEventArgs e = new KEventArgs();
                    // Listeners read the decoded reply under the key "PROTO_VO".
                    e.Set("PROTO_VO", vo);
                    ModelManager.Instance.Dispach(ROLE_BAPTIZE_M, e);
                }
                break;
            case 6010:
                {
                    ModelManager.Instance.Dispach(ROLE_REPLACE_M, null);
                }
                break;
            case 6012:
                {
                    ModelManager.Instance.kDispatcher.Dispach("AccountUIContentReflash", null);
                }
                break;
            case 101:
                {
                    // The decoded message goes to the chat popup under the key "chat".
                    HPChatMsg chatMsg = ProtoBuf.Serializer.Deserialize<HPChatMsg>(package.generateStream());
                    GameObject obj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ChatContent]);
                    Params chatParams = new Params();
                    chatParams.Set("chat", chatMsg);
                    UIManager.Instance.PopUI(obj, chatParams);
                }
                break;
        }
        // Runs after the switch for every opcode; an exception while decoding skips it.
        LoadingMCManager.Instance.EndLoading(LOADING_NAME);
    }
}
