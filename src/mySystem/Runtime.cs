/*
 * Lazily created single instance that reports memory in kilobytes: systemMemorySize (in megabytes)
 * times 1024, minus the managed heap bytes divided by 1024.
 */
namespace mySystem
{
	internal class Runtime
	{
		private static Runtime instance_;

		private Runtime()
		{
		}

		public static Runtime getRuntime()
		{
			if (instance_ == null)
			{
				instance_ = new Runtime();
			}
			return instance_;
		}

		public long freeMemory()
		{
			return totalMemory() - System.GC.GetTotalMemory(false) / 1024L;
		}

		public long totalMemory()
		{
			return UnityEngine.SystemInfo.systemMemorySize * 1024;
		}
	}
}
