/*
 * Protobuf description of one role, as listed in the login reply. LoginCommand reads the main
 * role's name and level from it for the SDK.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class RoleInfo
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int itemId;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public int prof;
        [ProtoMember(5)] public int type;
        [ProtoMember(6)] public int level;
        [ProtoMember(7)] public int exp;
        [ProtoMember(8)] public int starLevel;
        [ProtoMember(9)] public int fight;
        /// <summary>
        /// Starts empty, so a role sent without equips still has a list.
        /// </summary>
        [ProtoMember(10)] public List<RoleEquip> equips = new List<RoleEquip>();
    }
}
