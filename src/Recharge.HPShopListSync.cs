/*
 * Protobuf shop list reply, holding the shop items and an integer firstRechargeRatio.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Recharge
{
    [ProtoContract]
    public class HPShopListSync
    {
        [ProtoMember(1)] public List<ShopItem> shopItems = new List<ShopItem>();
        [ProtoMember(2)] public int firstRechargeRatio;
    }
}
