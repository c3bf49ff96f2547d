/*
 * Protobuf message wrapping a list of SkillInfo entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Skill
{
    [ProtoContract]
    public class HPSkillInfoSync
    {
        [ProtoMember(1)] public List<SkillInfo> skillInfos = new List<SkillInfo>();
    }
}
