/*
 * Protobuf player attributes; PlayerBasicInfoModel.SetAttr copies all six fields, and coin is the
 * only 64-bit one.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class HPPlayerAttr
    {
        [ProtoMember(1)] public long coin;
        [ProtoMember(2)] public int gold;
        [ProtoMember(3)] public int vipLevel;
        [ProtoMember(4)] public int recharge;
        [ProtoMember(5)] public int smeltValue;
        [ProtoMember(6)] public bool giftFetched;
    }
}
