using UnityEngine;

public class BaseBehaviour : MonoBehaviour
{
    public void SendNotification(string notificationName, object body)
    {
        ApplicationFacade.GetInstance().SendNotification(notificationName, body);
    }

    public void Dispach(string type, KEventArgs args)
    {
        ModelManager.Instance.kDispatcher.Dispach(type, args);
    }

    /// <summary>
    /// Removes every listener of this panel from both event buses.
    /// </summary>
    public void RemoveAllKEventListener()
    {
        ModelManager.Instance.kDispatcher.RemoveListenersOf(this);
        MessegeCenter.Instance.RemoveListenersOf(this);
    }
}
