/*
 * Protobuf gift request holding an unsigned giftId.
 */
using ProtoBuf;

namespace Reward
{
    [ProtoContract]
    public class HPFetchGift
    {
        [ProtoMember(1)] public uint giftId;
    }
}
