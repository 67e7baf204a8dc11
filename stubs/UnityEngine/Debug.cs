// Stand-in for the Unity engine's Debug: each message is one line through EngineHost.Output.
namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Report(Text(message));
		}

		public static void LogWarning(object message)
		{
			EngineHost.Report("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			EngineHost.Errors.Add(Text(message));
			EngineHost.Report("Error: " + Text(message));
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
