/*
 * Protobuf skill entry with its id, item id, role id and level.
 */
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class SkillInfo
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int itemId;
        [ProtoMember(3)] public int roleId;
        [ProtoMember(4)] public int level;
    }
}
