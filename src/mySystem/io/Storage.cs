namespace mySystem.io
{
	/// <summary>
	/// Reads files from the application's media. MEDIA_RESOURCE is the packaged resources,
	/// looked up through AssetReader (language and density folders first).
	/// </summary>
	public class Storage
	{
		public const int MEDIA_RESOURCE = 0;

		private Storage()
		{
		}

		/// <summary>
		/// Returns the file's bytes, or null when it is missing. Every caller passes false for
		/// flag; the code does not show what true would change, so it is not used.
		/// </summary>
		public static byte[] read(int media, bool flag, string name)
		{
			return AssetReader.getData(name);
		}
	}
}
