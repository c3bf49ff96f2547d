// Stand-in for the PureMVC mediator base.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Mediator : IMediator
	{
		public Mediator(string mediatorName = null, object viewComponent = null)
		{
			// Without a name this stub uses the class name; PureMVC falls back to "Mediator".
			MediatorName = mediatorName ?? GetType().Name;
			ViewComponent = viewComponent;
		}

		public string MediatorName { get; private set; }
		public object ViewComponent { get; set; }

		public virtual string[] ListNotificationInterests()
		{
			return new string[0];
		}

		public virtual void HandleNotification(INotification notification)
		{
		}

		public void SendNotification(string name, object body = null)
		{
			Facade.Current.SendNotification(name, body);
		}
	}
}
