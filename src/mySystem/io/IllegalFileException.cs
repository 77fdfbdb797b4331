using System;

namespace mySystem.io
{
	/// <summary>
	/// Thrown when a packaged file fails its CRC check.
	/// </summary>
	public class IllegalFileException : Exception
	{
		public IllegalFileException()
		{
		}
	}
}
