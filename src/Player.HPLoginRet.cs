/*
 * Protobuf login reply. LoginCommand spreads it over the equipment, role, player attribute and
 * mail models and the mission event.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class HPLoginRet
    {
        [ProtoMember(1)] public int playerId;
        /// <summary>
        /// The initialisers give empty lists when no entries arrive; attr has no initialiser and
        /// can stay null.
        /// </summary>
        [ProtoMember(2)] public List<RoleInfo> roleInfos = new List<RoleInfo>();
        [ProtoMember(3)] public HPPlayerAttr attr;
        [ProtoMember(4)] public List<Equip.EquipInfo> equipInfos = new List<Equip.EquipInfo>();
        [ProtoMember(5)] public List<MailInfo> mails = new List<MailInfo>();
        [ProtoMember(6)] public List<Mission.HPMissionInfo> missions = new List<Mission.HPMissionInfo>();
    }
}
