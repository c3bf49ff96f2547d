// Stand-in for the PureMVC notification interface.
namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; }
	}
}
