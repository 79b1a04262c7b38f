/*
 * Assert only logs an error when the condition is false; execution continues.
 */
namespace Diagnostics
{
	public static class Debugger
	{
		public static void Assert(bool condition, string message)
		{
			if(false == condition)
				UnityEngine.Debug.LogError(message);
		}
	}
}
