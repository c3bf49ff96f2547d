/*
 * One piece of equipment on the wire. id identifies this piece, equipId picks its equipData row,
 * and the rest hold its enhancement and two star and godly slots.
 */
using ProtoBuf;

namespace Equip
{
    [ProtoContract]
    public class EquipInfo
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public int equipId;
        [ProtoMember(3)] public int strength;
        [ProtoMember(4)] public int starLevel;
        [ProtoMember(5)] public int starLevel2;
        [ProtoMember(6)] public int starExp;
        [ProtoMember(7)] public int starExp2;
        [ProtoMember(8)] public int godlyAttrId;
        [ProtoMember(9)] public int godlyAttrId2;
    }
}
