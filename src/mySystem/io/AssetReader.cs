/*
 * Finds and reads asset files through the current application's asset manager. getAccessFilesList
 * builds candidate paths over DPI and language folders, and _getInputStream opens the first one
 * that exists. getData reads it whole, then checks its CRC and decrypts it when setSecurity
 * enabled those steps. _init runs lazily the first time country_ is still null.
 */
using System;
using System.Text;
using mySystem.util;
using mySystem.res;
using mySystem.common;
using mySystem.ui;

using bririlin.unity.ui;
using UnityEngine;
	

namespace mySystem.io
{
	internal class AssetReader
	{
		protected static readonly string[] DPI_FOLDERS = new string[]{
			"drawable-ldpi", "drawable-mdpi", "drawable-hdpi", "drawable-xhdpi"
		};
		protected static readonly int DPI_LDPI = 0;
		protected static readonly int DPI_MDPI = 1;
		protected static readonly int DPI_HDPI = 2;
		protected static readonly int DPI_XHDPI = 3;
		protected static string country_; // "jp";
		protected static string language_;
		protected static int dpi_;
		private static long[] crcTable_;
		private static bool encrypt_;

		private AssetReader()
		{
		}
		
		private static void _init()
		{
			var ut = IApplication.getCurrentApp();
			// Fixed at index 3, the highest-density folder, so the first search loop covers only
			// that folder.
			dpi_ = 3;
			language_ = Application.systemLanguage == SystemLanguage.Japanese ? "jp" : "en";
			country_ = Application.systemLanguage == SystemLanguage.Japanese ? "ja" : "us";	
		}
		
		public static InputStream _getInputStream(string file)
		{
			var ut = IApplication.getCurrentApp();
			var am = ut.getAssets();
			
			file = Config.convertExtension( file);

			string[] paths = getAccessFilesList(file);
			for( int i = 0; i < paths.Length; i++)
			{
				var src = _open( am, paths[i]);
				if( src != null)
				{
					return src;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The search runs from dpi_ up to the highest density, then down through the lower ones.
		/// Each folder's language subfolder comes before the folder itself, with the bare language
		/// folder and the plain path last. Any dpi_ from 0 to 3 fills all 10 slots; "img/a.png"
		/// starts with "img/drawable-xhdpi/&lt;lang&gt;/a.png".
		/// </summary>
		public static string[] getAccessFilesList( string file)
		{
			// _init()が呼ばれていなかったら、呼ぶ。
			if(country_ == null)
			{
				_init();
			}
			file = Config.convertExtension( file);
			
			// ファイルパスとファイル名に分ける
			string[] paths = MyCanvas.split(file, "/");
			file = paths[paths.Length - 1];
			string folder = string.Empty;
			for( int i = 0; i < paths.Length - 1; i++)
			{
				folder += paths[i] + "/";
			}
			
			String[] ary = new String[DPI_FOLDERS.Length * 2 + 2];
			int idx = 0;
			for( int i = dpi_; i < DPI_FOLDERS.Length; i++)
			{
				ary[idx++] = folder + DPI_FOLDERS[i] + "/" + Language.getFolder() + "/" + file;
				ary[idx++] = folder + DPI_FOLDERS[i] + "/" + file;
			}
			for( int i = dpi_ - 1; i >= 0; i--)
			{
				ary[idx++] = folder + DPI_FOLDERS[i] + "/" + Language.getFolder() + "/" + file;
				ary[idx++] = folder + DPI_FOLDERS[i] + "/" + file;
			}
			ary[idx++] = folder + Language.getFolder() + "/" + file;
			ary[idx++] = folder + file;
			return ary;
		}
		
		/// <summary>
		/// Any exception from the asset manager is taken as a missing file and gives null, so the
		/// caller tries the next path.
		/// </summary>
		private static InputStream _open(AssetManager am, string file)
		{
			try
			{
				file = Config.convertExtension(file);
				InputStream src = am.open(file);
				
				return src;
			}
			catch (Exception)
			{
				if (Config.PRINT)
				{
				}
				return null;
			}
		}
		
		public static byte[] getData( String file) {
			// _init()が呼ばれていなかったら、呼ぶ。
			if(country_ == null)
			{
				_init();
			}
			byte[] buff = null;
			InputStream src = null;
			try {
				src = _getInputStream(file);
				// ない場合はnullを返す。
				if (src == null) {
					return null;
				}
				buff = StreamUtil.read(src);
				// savedataはチェックしない
				if (Config.DEBUG && file.Equals("save.bytes")) {
					return buff;
				}
				// CRCチェック
				if (crcTable_ != null) {
					// The table holds flat pairs: a CRC64 of the requested name's UTF-8 bytes,
					// then a CRC64 of the file's content. Only the first pair whose name matches
					// is checked. A file with no matching pair, or with wrong content, throws
					// IllegalFileException.
					long crc = CRC64.getValue(Encoding.UTF8.GetBytes(file));
					bool isSuccess = false;
					for (int i = 0; i < crcTable_.Length; i += 2) {
						if (crcTable_[i] != crc) {
							continue;
						}
						if (CRC64.getValue(buff) == crcTable_[i + 1]) {
							isSuccess = true;
						}
						break;
					}
					if (!isSuccess) {
						throw new IllegalFileException();
					}
				}
				
				// 暗号化
				if (encrypt_) {
					// Decodes in place, after the CRC check, so the table's content values are
					// taken over the stored bytes.
					Encrypter.decode(buff);
				}
				
			} finally {
				// The stream is closed whether reading succeeded, returned early or threw; a
				// failure to close is only logged.
				if (src != null) {
					try {
						src.close();
					} catch (Exception e) {
						Log.println(e);
					}
				}
				src = null;
				
			}
			return buff;
		}
		
		/// <summary>
		/// A null table turns the CRC check off; the flag decides whether getData decodes.
		/// </summary>
		public static void setSecurity(long[] crcTable, bool encrypt) {
			crcTable_ = crcTable;
			encrypt_ = encrypt;
		}
	}
}
