/*
 * Each Connect drops any earlier client and starts a thread that reads frames from the new stream
 * into a concurrent queue. The thread stops when a frame comes back null or the stream fails.
 * Sends write straight to the stream on the caller's thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The connection to the game server: a background thread queues each packet read; the main thread sends and takes
/// them.
/// </summary>
public class PacketManager
{
    private static PacketManager instance;

    private TcpClient client;

    private NetworkStream stream;

    private ConcurrentQueue<Packet> received = new ConcurrentQueue<Packet>();

    public static PacketManager getInstance()
    {
        if (instance == null)
        {
            instance = new PacketManager();
        }
        return instance;
    }

    public void Connect(string host, int port)
    {
        Close();
        client = new TcpClient(host, port);
        stream = client.GetStream();
        // The thread captures this local stream. After a reconnect, the old thread reads only the
        // closed stream, and Read's catches end it.
        NetworkStream from = stream;
        Thread reader = new Thread(() => Read(from));
        // A background thread does not keep the process alive at exit.
        reader.IsBackground = true;
        reader.Start();
    }

    private void Read(Stream from)
    {
        try
        {
            Packet packet;
            // A null frame ends the loop and the thread.
            while ((packet = Packet.Read(from)) != null)
            {
                received.Enqueue(packet);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    /// <summary>
    /// Needs an open connection first; msg defaults to null.
    /// </summary>
    public void sendProto(int opcode, object msg = null)
    {
        Packet.Of(opcode, msg).Write(stream);
    }

    public bool TryDequeue(out Packet packet)
    {
        return received.TryDequeue(out packet);
    }

    /// <summary>
    /// Nulling client and stream makes a second Close do nothing. Packets already queued stay in
    /// the queue.
    /// </summary>
    public void Close()
    {
        if (client != null)
        {
            client.Close();
            client = null;
            stream = null;
        }
    }
}
