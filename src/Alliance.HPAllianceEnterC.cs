/*
 * Empty protobuf message of the alliance namespace, with no fields.
 */
using ProtoBuf;

namespace Alliance
{
    [ProtoContract]
    public class HPAllianceEnterC
    {
    }
}
