/*
 * Empty protobuf message of the activity namespace, with no fields.
 */
using ProtoBuf;

namespace Activity
{
    [ProtoContract]
    public class HPAccLoginInfo
    {
    }
}
