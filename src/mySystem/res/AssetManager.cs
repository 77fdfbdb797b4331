using System.IO;
using mySystem.io;
using UnityEngine;

namespace mySystem.res
{
	/// <summary>
	/// Opens packaged files. A file "dir/name.ext" is the TextAsset "dir/name" under the
	/// engine's Resources.
	/// </summary>
	public class AssetManager
	{
		/// <summary>
		/// Throws FileNotFoundException when there is no such file, so AssetReader can try its
		/// next candidate path.
		/// </summary>
		public InputStream open(string path)
		{
			string name = path;
			int dot = name.LastIndexOf('.');
			if (dot > name.LastIndexOf('/'))
			{
				name = name.Substring(0, dot);
			}
			TextAsset asset = Resources.Load<TextAsset>(name);
			if (asset == null)
			{
				throw new FileNotFoundException(path);
			}
			return new ByteArrayInputStream(asset.bytes);
		}
	}
}
