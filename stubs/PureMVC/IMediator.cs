// Stand-in for the PureMVC mediator interface.
namespace PureMVC.Interfaces
{
	public interface IMediator
	{
		string MediatorName { get; }
		string[] ListNotificationInterests();
		void HandleNotification(INotification notification);
	}
}
