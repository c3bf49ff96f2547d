/*
 * Protobuf reward entry of type, itemId and count; popVIPwindows prints itemId and count.
 */
using ProtoBuf;

namespace Reward
{
    [ProtoContract]
    public class RewardItem
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int itemId;
        [ProtoMember(3)] public int count;
    }
}
