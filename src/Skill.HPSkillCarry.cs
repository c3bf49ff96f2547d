/*
 * Protobuf message with a role id, a skill bag id and a list of skill ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class HPSkillCarry
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int skillBagId;
        [ProtoMember(3)] public List<int> skillId = new List<int>();
    }
}
