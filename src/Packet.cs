using System.IO;
using System.Text;

/// <summary>
/// One frame on the wire: int32 opcode, int32 body length, then the protobuf body (little-endian).
/// </summary>
public class Packet
{
    private int opcode;
    public byte[] body;

    public Packet(int opcode, byte[] body)
    {
        this.opcode = opcode;
        this.body = body ?? new byte[0];
    }

    /// <summary>
    /// The packet of a protobuf message; a null message gives an empty body.
    /// </summary>
    public static Packet Of(int opcode, object message)
    {
        MemoryStream body = new MemoryStream();
        if (message != null)
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(body, message);
        }
        return new Packet(opcode, body.ToArray());
    }

    public int getOpcode()
    {
        return opcode;
    }

    public int getSubcode()
    {
        return opcode % 10000;
    }

    public Stream generateStream()
    {
        return new MemoryStream(body);
    }

    /// <summary>
    /// Null when the stream ends, also in the middle of a frame.
    /// </summary>
    public static Packet Read(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true);
        try
        {
            int opcode = reader.ReadInt32();
            int length = reader.ReadInt32();
            byte[] body = reader.ReadBytes(length);
            return body.Length == length ? new Packet(opcode, body) : null;
        }
        catch (EndOfStreamException)
        {
            return null;
        }
    }

    public void Write(Stream stream)
    {
        MemoryStream frame = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(frame);
        writer.Write(opcode);
        writer.Write(body.Length);
        writer.Write(body);
        writer.Flush();
        stream.Write(frame.GetBuffer(), 0, (int)frame.Length);
    }
}
