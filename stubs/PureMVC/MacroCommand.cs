// Stand-in for the PureMVC macro command: runs its sub-commands, if any, and sends through the current facade.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class MacroCommand : ICommand
	{
		private readonly List<Type> subCommands = new List<Type>();

		protected void AddSubCommand(Type commandType)
		{
			subCommands.Add(commandType);
		}

		public virtual void Execute(INotification notification)
		{
			foreach (Type type in subCommands)
			{
				((ICommand)Activator.CreateInstance(type)).Execute(notification);
			}
		}

		public void SendNotification(string name, object body = null)
		{
			Facade.Current.SendNotification(name, body);
		}
	}
}
