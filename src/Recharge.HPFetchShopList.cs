/*
 * Protobuf shop list request that carries only the platform string.
 */
using ProtoBuf;

namespace Recharge
{
    [ProtoContract]
    public class HPFetchShopList
    {
        [ProtoMember(1)] public string platform;
    }
}
