/*
 * Protobuf mail entry; MailModel counts the entries whose type is 1.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class MailInfo
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public string title;
    }
}
