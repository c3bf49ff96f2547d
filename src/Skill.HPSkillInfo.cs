/*
 * Protobuf skill state of one role, kept as three separate skill id lists, skillId1 to skillId3,
 * each starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class HPSkillInfo
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public List<int> skillId1 = new List<int>();
        [ProtoMember(3)] public List<int> skillId2 = new List<int>();
        [ProtoMember(4)] public List<int> skillId3 = new List<int>();
    }
}
