/*
 * Protobuf message moving a role's skill from srcOrder to dstOrder within a skill bag.
 */
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class HPSkillChangeOrder
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int skillId;
        [ProtoMember(3)] public int srcOrder;
        [ProtoMember(4)] public int dstOrder;
        [ProtoMember(5)] public int skillBagId;
    }
}
