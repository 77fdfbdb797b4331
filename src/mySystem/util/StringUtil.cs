/*
 * Provides string helpers: placeholder substitution, repeated replacement, splitting with optional
 * trimming, empty-piece removal and backslash escapes, padding by byte width, and loading
 * newline-separated text from a stream or a JarInflater entry. Bytes are decoded as UTF-8
 * throughout.
 */
using mySystem.io;
using System;
using System.Text;

namespace mySystem.util
{
	internal class StringUtil
	{
		private StringUtil()
		{
		}
		
		/// <summary>
		/// args is split on tabs without trimming. Piece i goes through Language.translateText
		/// without tab splitting and then replaces each "&lt;i&gt;". For value "Hi &lt;0&gt; and
		/// &lt;1&gt;" and args "A\tB", with no translation found, the result is "Hi A and B".
		/// </summary>
		public static string replace(string value, string args)
		{
			string[] array = split(args, "\t", false, false, false);
			for (int i = 0; i < array.Length; i++)
			{
				value = replace(value, "<" + i + ">", Language.translateText(array[i], false));
			}
			return value;
		}
		
		/// <summary>
		/// Replaces every occurrence, searching on after each inserted newStr; an empty oldStr
		/// loops forever.
		/// </summary>
		public static string replace(string value, string oldStr, string newStr)
		{
			int pos = 0;
			while (true)
			{
				int num = value.IndexOf(oldStr, pos, StringComparison.Ordinal);
				if (num == -1)
				{
					break;
				}
				value = value.Substring(0, num) + newStr + value.Substring(num + oldStr.Length);
				// For example, replacing "a" with "aa" in "a" gives "aa" and does not expand
				// again.
				pos = num + newStr.Length;
			}
			return value;
		}
		
		public static string[] split(string value, string sep)
		{
			return split(value, sep, true, false, false);
		}
		
		public static string[] split(string value, string sep, bool zeroSkip)
		{
			return split(value, sep, true, zeroSkip, false);
		}
		
		/// <summary>
		/// Null or empty text gives an empty array. Empty pieces are kept unless excludeZeroLength
		/// is set, so "a,,b" split on "," gives "a", "" and "b", and a trailing separator adds a
		/// final empty piece.
		/// </summary>
		public static string[] split(string text, string sep, bool trim, bool excludeZeroLength, bool escapes)
		{
			if (text == null || text.Length == 0)
			{
				return new string[0];
			}
			System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
			int num = 0;
			string text2 = string.Empty;
			while (true)
			{
				int num2 = text.IndexOf(sep, num);
				if (num2 == -1)
				{
					text2 += text.Substring(num);
				}
				else
				{
					if (escapes)
					{
						// flag flips for each backslash directly before the separator, and an odd
						// count marks the separator as escaped. For a\,b with sep ",", the
						// backslash is dropped, the comma stays in the piece and scanning
						// continues.
						bool flag = true;
						for (int i = num2 - 1; i >= num; i--)
						{
							if (text[i] != '\\')
							{
								break;
							}
							flag = !flag;
						}
						if (!flag)
						{
							text2 = text2 + text.Substring(num, num2 - 1 - num) + sep;
							num = num2 + sep.Length;
							continue;
						}
					}
					text2 += text.Substring(num, num2 - num);
					num = num2 + sep.Length;
				}
				if (escapes)
				{
					// Escape decoding runs before trimming.
					text2 = escape(text2);
				}
				if (trim)
				{
					text2 = text2.Trim();
				}
				if (!excludeZeroLength || 0 < text2.Length)
				{
					list.Add(text2);
				}
				text2 = string.Empty;
				if (num2 == -1)
				{
					break;
				}
			}
			string[] array = new string[list.Count];
			for (int j = 0; j < array.Length; j++)
			{
				array[j] = (string)list[j];
			}
			return array;
		}
		
		/// <summary>
		/// Decodes \\ as one backslash, \t as a tab and \n as a newline. Any other character after
		/// a backslash is dropped together with the backslash, and so is a backslash at the very
		/// end.
		/// </summary>
		public static string escape(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				int num = text.IndexOf('\\', i);
				if (num == -1)
				{
					stringBuilder.Append(text.Substring(i));
					break;
				}
				stringBuilder.Append(text.Substring(i, num - i));
				if (num + 1 < text.Length)
				{
					char c = text[num + 1];
					if (c == '\\')
					{
						stringBuilder.Append('\\');
					}
					else if (c == 't')
					{
						stringBuilder.Append('\t');
					}
					else if (c == 'n')
					{
						stringBuilder.Append('\n');
					}
				}
				i = num + 1;
			}
			return stringBuilder.ToString();
		}
		
		public static string formatString(string value, int len)
		{
			return formatString(value, len, ' ', false);
		}

		public static string formatString(string value, int len, char padding)
		{
			return formatString(value, len, padding, false);
		}
		
		/// <summary>
		/// Pads until the UTF-8 byte length of value reaches len, each pad counting its own byte
		/// width. For value "abc", len 5 and a space, two spaces give "  abc". With a 3-byte
		/// padding character and a 2-byte gap, one pad is added. left places the padding after
		/// value.
		/// </summary>
		public static string formatString(string value, int len, char padding, bool left)
		{
			string text = string.Empty;
			int length = Encoding.UTF8.GetBytes(padding.ToString()).Length;
			int num = len - Encoding.UTF8.GetBytes(value).Length;
			for (int i = 0; i < num; i += length)
			{
				text += padding;
			}
			if (left)
			{
				return value + text;
			}
			return text + value;
		}
		
		public static string[] loadStringArray(JarInflater jar, string fileName)
		{
			return loadStringArray(jar, fileName, false);
		}
		
		/// <summary>
		/// Returns null when the entry is missing; otherwise the entry stream is closed after
		/// reading.
		/// </summary>
		public static string[] loadStringArray(JarInflater jar, string fileName, bool zeroSkip)
		{
			InputStream inputStream = null;
			try
			{
				inputStream = jar.getInputStream(fileName);
				if (inputStream == null)
				{
					return null;
				}
				return loadStringArray(inputStream, zeroSkip);
			}
			finally
			{
				if (inputStream != null)
				{
					inputStream.close();
				}
				inputStream = null;
			}
		}
		
		/// <summary>
		/// テキストを改行区切りで、文字列配列に変換して返す。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <returns>文字の配列に変換された配列</returns>
		public static string[] loadStringArray(InputStream input)
		{
			return loadStringArray(input, false);
		}
		
		/// <summary>
		/// テキストを改行区切りで、文字列配列に変換して返す。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <param name="zeroSkip">0バイトのデータを排除するか</param>
		/// <returns>文字の配列に変換された配列</returns>
		public static string[] loadStringArray(InputStream input, bool zeroSkip)
		{
			// Splits on \n only and does not trim, so a \r before each newline stays at the end of
			// its line.
			byte[] data = StreamUtil.read(input);
			return split(Encoding.UTF8.GetString(data), "\n", false, zeroSkip, false);
		}
		
		public static string getString(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}
	}
}
