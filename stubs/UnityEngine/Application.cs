// Stand-in for UnityEngine.Application: opening a URL prints it.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL: " + url);
		}
	}
}
