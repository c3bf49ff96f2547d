/*
 * Protobuf reply to create, holding the new piece of equipment.
 */
using ProtoBuf;

namespace EquipOpr
{
    [ProtoContract]
    public class HPEquipCreateRet
    {
        [ProtoMember(1)] public Equip.EquipInfo equipInfo;
    }
}
