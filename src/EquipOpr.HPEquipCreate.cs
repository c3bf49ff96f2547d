/*
 * Empty protobuf request to create equipment, with no fields.
 */
using ProtoBuf;

namespace EquipOpr
{
    [ProtoContract]
    public class HPEquipCreate
    {
    }
}
