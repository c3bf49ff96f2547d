/*
 * Protobuf first recharge gift reply; RewardCommand hands its status and items to ItemModel.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Reward
{
    [ProtoContract]
    public class HPFirstRechargeGiftRet
    {
        [ProtoMember(1)] public int status;
        [ProtoMember(2)] public List<RewardItem> items = new List<RewardItem>();
    }
}
