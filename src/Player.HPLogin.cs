/*
 * Protobuf login request with five string fields. LoginCommand fills it from Params and sends it
 * under LOGIN_C.
 */
using ProtoBuf;

namespace Player
{
    [ProtoContract]
    public class HPLogin
    {
        [ProtoMember(1)] public string puid;
        [ProtoMember(2)] public string deviceId;
        [ProtoMember(3)] public string platform;
        [ProtoMember(4)] public string version;
        [ProtoMember(5)] public string token;
    }
}
