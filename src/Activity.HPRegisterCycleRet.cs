/*
 * Protobuf reply holding only the player's registration day, field 1.
 */
using ProtoBuf;

namespace Activity
{
    [ProtoContract]
    public class HPRegisterCycleRet
    {
        [ProtoMember(1)] public int registDay;
    }
}
