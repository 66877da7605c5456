// Stand-in for the Adjust Unity SDK's com.adjust.sdk.Util: the Environment and LogLevel types that IAdjust names.
namespace com.adjust.sdk
{
	public static class Util
	{
		public enum Environment
		{
		}

		public enum LogLevel
		{
		}
	}
}
