/*
 * Protobuf message for one mission, with its id and a flag; the login reply carries a list of
 * them.
 */
using ProtoBuf;

namespace Mission
{
    [ProtoContract]
    public class HPMissionInfo
    {
        [ProtoMember(1)] public int missionId;
        [ProtoMember(2)] public bool tag;
    }
}
