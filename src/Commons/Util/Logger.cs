/*
 * Writes each error message as one line on standard error.
 */
using System;

namespace Commons.Util
{
	static class Logger
	{
		public static void error(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
