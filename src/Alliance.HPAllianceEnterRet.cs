/*
 * Protobuf reply to entering an alliance, holding the alliance id.
 */
using ProtoBuf;

namespace Alliance
{
    [ProtoContract]
    public class HPAllianceEnterRet
    {
        [ProtoMember(1)] public int allianceId;
    }
}
