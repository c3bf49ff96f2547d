/*
 * Protobuf reply holding a role id and an integer status.
 */
using ProtoBuf;

namespace RoleOpr
{
    [ProtoContract]
    public class HPRoleBaptizeRet
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int status;
    }
}
