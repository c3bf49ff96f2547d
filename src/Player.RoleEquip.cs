/*
 * Protobuf pair of part and a 64-bit equipId, listed in a RoleInfo's equips.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class RoleEquip
    {
        [ProtoMember(1)] public int part;
        [ProtoMember(2)] public long equipId;
    }
}
