using System;

namespace mySystem.util
{
	/// <summary>
	/// Decoder for encrypted packaged files. Nothing in the code turns encryption on
	/// (AssetReader.setSecurity is never called), and no decoder is provided.
	/// </summary>
	public class Encrypter
	{
		private Encrypter()
		{
		}

		public static void decode(byte[] data)
		{
			throw new NotSupportedException("Encrypter.decode");
		}
	}
}
