// Stand-in for the PureMVC facade: runs the command registered for a notification, then tells the interested mediators.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Facade
	{
		public static Facade Current { get; private set; }

		private readonly Controller controller = new Controller();
		private readonly List<IMediator> mediators = new List<IMediator>();

		public Facade()
		{
			Current = this;
		}

		public void RegisterCommand(string name, Type commandType)
		{
			controller.RegisterCommand(name, commandType);
		}

		public bool HasCommand(string name)
		{
			return controller.HasCommand(name);
		}

		public void RemoveCommand(string name)
		{
			controller.RemoveCommand(name);
		}

		public void RegisterMediator(IMediator mediator)
		{
			// A mediator with a name already in use replaces the old one in this stub; PureMVC
			// instead ignores the second registration.
			mediators.RemoveAll(m => m.MediatorName == mediator.MediatorName);
			mediators.Add(mediator);
		}

		public IMediator RetrieveMediator(string mediatorName)
		{
			return mediators.Find(m => m.MediatorName == mediatorName);
		}

		public void SendNotification(string name, object body = null)
		{
			INotification notification = new Notification(name, body);
			controller.ExecuteCommand(notification);
			foreach (IMediator mediator in mediators.ToArray())
			{
				if (Array.IndexOf(mediator.ListNotificationInterests(), name) >= 0)
				{
					mediator.HandleNotification(notification);
				}
			}
		}
	}
}
