using UnityEngine;

/// <summary>
/// Hands each packet that arrived to the facade on the main thread, under its opcode.
/// </summary>
public class NetEventsDelegate : MonoBehaviour
{
    public static NetEventsDelegate Instance { get; set; }

    void Update()
    {
        Packet packet;
        while (PacketManager.getInstance().TryDequeue(out packet))
        {
            ApplicationFacade.GetInstance().SendNotification(packet.getOpcode().ToString(), packet);
        }
    }
}
