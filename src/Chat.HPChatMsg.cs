using ProtoBuf;

namespace Chat
{
    /// <summary>
    /// Tags 1 to 3 are fixed on the wire.
    /// </summary>
    [ProtoContract]
    public class HPChatMsg
    {
        [ProtoMember(1)] public int playerId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string msg;
    }
}
