/*
 * Login activity reply: registration day and new login status, protobuf fields 1-2.
 */
using ProtoBuf;

namespace Activity
{
    [ProtoContract]
    public class HPAccLoginInfoRet
    {
        [ProtoMember(1)] public int registDay;
        [ProtoMember(2)] public int loginNewMcStatus;
    }
}
