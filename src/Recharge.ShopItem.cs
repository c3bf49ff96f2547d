/*
 * Protobuf shop entry: a string productId plus integer type, gold, ratio and price.
 */
using ProtoBuf;

namespace Recharge
{
    [ProtoContract]
    public class ShopItem
    {
        [ProtoMember(1)] public string productId;
        [ProtoMember(2)] public int productType;
        [ProtoMember(3)] public int gold;
        [ProtoMember(4)] public int ratio;
        [ProtoMember(5)] public int productPrice;
    }
}
