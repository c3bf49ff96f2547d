/*
 * Protobuf role creation request, carrying the chosen role item id and the name.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class HPRoleCreate
    {
        [ProtoMember(1)] public int roleItemId;
        [ProtoMember(2)] public string roleName;
    }
}
