/*
 * Protobuf message holding only a playerId.
 */
using ProtoBuf;

namespace Snapshot
{
    [ProtoContract]
    public class HPSeeOtherPlayerInfo
    {
        [ProtoMember(1)] public int playerId;
    }
}
