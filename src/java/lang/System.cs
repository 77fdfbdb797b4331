namespace java.lang
{
	/// <summary>
	/// Java's System, for the members the code calls. Callers write it qualified
	/// (java.lang.System) or through an alias, so it does not hide the .NET System namespace.
	/// </summary>
	public static class System
	{
		/// <summary>
		/// Milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long currentTimeMillis()
		{
			return global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
