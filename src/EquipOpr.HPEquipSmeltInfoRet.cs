/*
 * Forge state reply: the shown piece, free refreshes left and the ids of the pieces smelted away.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EquipOpr
{
    [ProtoContract]
    public class HPEquipSmeltInfoRet
    {
        [ProtoMember(1)] public Equip.EquipInfo equipInfo;
        [ProtoMember(2)] public int freeRefreshTimes;
        [ProtoMember(3)] public List<long> smeltedIds = new List<long>();
    }
}
