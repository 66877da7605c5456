// Stand-in for the Unity engine: Debug, the log (written to the console).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Prints each message as a console line and ignores the context object, which Unity uses to
	/// link the log entry to that object.
	/// </summary>
	public static class Debug
	{
		static readonly object gate = new object();

		static void Write(string prefix, object message)
		{
			lock (gate)
			{
				Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
			}
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}
}
