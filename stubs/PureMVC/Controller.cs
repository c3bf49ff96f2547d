// Stand-in for the PureMVC controller: maps notification names to command types, a new command per notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
	public class Controller
	{
		private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

		public void RegisterCommand(string name, Type commandType)
		{
			commands[name] = commandType;
		}

		public bool HasCommand(string name)
		{
			return commands.ContainsKey(name);
		}

		public void RemoveCommand(string name)
		{
			commands.Remove(name);
		}

		public void ExecuteCommand(INotification notification)
		{
			Type type;
			if (commands.TryGetValue(notification.Name, out type))
			{
				((ICommand)Activator.CreateInstance(type)).Execute(notification);
			}
		}
	}
}
