/*
 * Protobuf role creation reply; the nested Status enum names status values 0 and 1.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class HPRoleCreateRet
    {
        [ProtoMember(1)] public int status;

        public enum Status
        {
            Succ = 0,
            NameExsit = 1
        }
    }
}
