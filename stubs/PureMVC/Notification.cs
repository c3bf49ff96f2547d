// Stand-in for the PureMVC notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/// <summary>
	/// Unlike PureMVC's notification, this one has no Type.
	/// </summary>
	public class Notification : INotification
	{
		public Notification(string name, object body = null)
		{
			Name = name;
			Body = body;
		}

		public string Name { get; private set; }
		public object Body { get; private set; }
	}
}
