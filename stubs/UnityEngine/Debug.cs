// Stand-in for the Unity engine: Debug (prints one line to standard output) and UnityException.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		/// <summary>
		/// Prints only the type name and message; Unity also logs the stack trace.
		/// </summary>
		public static void LogException(Exception exception)
		{
			Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}
}
