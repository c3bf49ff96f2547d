/*
 * Protobuf smelt request listing the ids of the pieces to smelt.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EquipOpr
{
    [ProtoContract]
    public class HPEquipSmelt
    {
        [ProtoMember(1)] public List<long> equipId = new List<long>();
    }
}
