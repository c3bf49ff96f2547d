// Stand-in for NGUI NGUIDebug: prints a line to standard output.
using System;

public static class NGUIDebug
{
	public static void Log(string text)
	{
		Console.Out.WriteLine(text);
	}
}
