/*
 * Protobuf message carrying a single item id.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class RoleRingInfo
    {
        [ProtoMember(1)] public int itemId;
    }
}
