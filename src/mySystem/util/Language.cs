/*
 * Holds the active display language and translates Japanese source text into English through
 * lookup tables. get resolves the language once and caches it in language_, and set can override
 * it only when Config.DEBUG is on. The tables are rows whose first column is the source text and
 * whose second is the replacement. translateText looks up the text table, bucketed by key length,
 * and falls back to the soft-label table. Backslashes become ¥ both in table entries and in
 * incoming text, so both sides compare alike.
 */
using mySystem.common;
using UnityEngine;
using Application = UnityEngine.Application;

namespace mySystem.util
{
	public class Language
	{
		public static readonly int JAPANESE = 0;
		
		public static readonly int ENGLISH = 1;
		
		/// <summary>
		/// Stays -1 until get first resolves it.
		/// </summary>
		protected static int language_ = -1;
		
		protected static readonly string[] FOLDERS = new string[]
		{
			"Japanese.lproj",
			"English.lproj"
		};
		
		/// <summary>
		/// ソフトラベル 日・英テーブル。
		/// </summary>
		protected static string[][] softlabelTable_;
		
		/// <summary>
		/// テキスト 日・英テーブル。
		/// </summary>
		protected static string[][][] textTable_;
		
		/// <summary>
		/// When Config.LANGUAGE is -1 the system language decides: Japanese maps to JAPANESE and
		/// every other language to ENGLISH.
		/// </summary>
		public static int get()
		{
			if (language_ != -1)
			{
				return language_;
			}
			if (Config.LANGUAGE == -1)
			{
				language_ = ((Application.systemLanguage != SystemLanguage.Japanese) ? ENGLISH : JAPANESE);
			}
			else
			{
				language_ = Config.LANGUAGE;
			}
			return language_;
		}
		
		public static void set(int language)
		{
			if (!Config.DEBUG)
			{
				return;
			}
			language_ = language;
		}
		
		public static bool japanese()
		{
			return get() == JAPANESE;
		}
		
		public static bool english()
		{
			return get() == ENGLISH;
		}
		
		public static void setSoftLabelTable(string[][] softlabelTable)
		{
			softlabelTable_ = softlabelTable;
			if (softlabelTable_ == null)
			{
				return;
			}
			for (int i = 0; i < softlabelTable_.Length; i++)
			{
				// Edits the caller's rows in place.
				softlabelTable_[i][0] = StringUtil.replace(softlabelTable_[i][0], "\\", "¥");
				softlabelTable_[i][1] = StringUtil.replace(softlabelTable_[i][1], "\\", "¥");
			}
		}
		
		/// <summary>
		/// テキストテーブルをセット。
		/// </summary>
		/// <param name="textTable">テキストテーブル</param>
		public static void setTextTable(string[][] textTable)
		{
			textTable_ = null;
			if (textTable == null)
			{
				return;
			}
			// l becomes one more than the longest key, so a key of length n lands in list[n]. Keys
			// "ab" and "xyz" give l = 4, with buckets 2 and 3 filled and buckets 0 and 1 left
			// null.
			int l = 0;
			for (int k = 0; k < textTable.Length; k++)
			{
				if (l < textTable[k][0].Length)
				{
					l = textTable[k][0].Length;
				}
			}
			l++;
			System.Collections.Generic.List<string[]>[] list = new System.Collections.Generic.List<string[]>[l];
			for (int j = 0; j < textTable.Length; j++)
			{
				int num = textTable[j][0].Length;
				if (list[num] == null)
				{
					list[num] = new System.Collections.Generic.List<string[]>();
				}
				list[num].Add(textTable[j]);
				// The buckets hold these same row arrays, so this in-place edit shows up there
				// too. Swapping a backslash for ¥ keeps the key length, so each row stays in its
				// bucket.
				if (!japanese())
				{
					textTable[j][0] = StringUtil.replace(textTable[j][0], "\\", "¥");
					textTable[j][1] = StringUtil.replace(textTable[j][1], "\\", "¥");
				}
			}
			textTable_ = new string[list.Length][][];
			for (int i = 0; i < textTable_.Length; i++)
			{
				if (list[i] == null)
				{
					continue;
				}
				textTable_[i] = new string[list[i].Count][];
				for (int j = 0; j < textTable_[i].Length; j++)
				{
					textTable_[i][j] = list[i][j];
				}
			}
		}
		
		/// <summary>
		/// ソフトラベルテキストを取得する。(日本語の場合は無加工に返す)
		/// </summary>
		/// <param name="softlabel">ソフトラベル名</param>
		/// <returns>ソフトラベルテキスト</returns>
		public static string translateSoftLabel(string softlabel)
		{
			if (softlabelTable_ == null)
			{
				return softlabel;
			}
			// Reads language_ directly rather than calling get(), so while language_ is still -1
			// the lookup goes ahead.
			if (language_ == JAPANESE)
			{
				return softlabel;
			}
			string target = softlabel;
			for (int i = 0; i < softlabelTable_.Length; i++)
			{
				if (target.Equals(softlabelTable_[i][0]))
				{
					return softlabelTable_[i][1];
				}
			}
			return softlabel;
		}
		
		/// <summary>
		/// テキストを置換する。(日本語の場合は無加工に返す)
		/// </summary>
		/// <param name="text">置換するテキスト</param>
		/// <returns>置換後のテキスト</returns>
		public static string translateText(string text)
		{
			return translateText(text, true);
		}
		
		/// <summary>
		/// テキストを置換する。(日本語の場合は無加工に返す)
		/// </summary>
		/// <param name="text">置換するテキスト</param>
		/// <param name="tabCheck">タブを含む場合に、タブ毎に分割してから置換を試みるか</param>
		/// <returns>置換後のテキスト</returns>
		public static string translateText(string text, bool tabCheck)
		{
			if (language_ == JAPANESE)
			{
				return text;
			}
			text = StringUtil.replace(text, "\\", "¥");
			// A backspace character marks text that is left untranslated: the marker is stripped
			// and the rest is returned.
			if (text.IndexOf('\u0008') != -1)
			{
				text = StringUtil.replace(text, "\u0008", string.Empty);
				return text;
			}
			if (textTable_ == null)
			{
				return text;
			}
			// With tabCheck, each tab-separated piece is translated on its own; without it, tabs
			// are turned into a literal ¥t so the whole line can match a table entry.
			if (text.Contains("\t"))
			{
				if (tabCheck)
				{
					string[] array = StringUtil.split(text, "\t");
					text = string.Empty;
					for (int j = 0; j < array.Length; j++)
					{
						if (j != 0)
						{
							text += "\t";
						}
						text += _translateText(array[j]);
					}
					return text;
				}
				string text2 = _translateText(StringUtil.replace(text, "\t", "¥t"));
				return StringUtil.replace(text2, "¥t", "\t");
			}
			// text3 keeps the ¥-converted text, so a failed retry with <br> does not leak into the
			// result.
			string text3 = text;
			string text4 = _translateText(text);
			if (text4 != text)
			{
				return text4;
			}
			// Second attempt with newlines written as <br>, for table keys stored in that form.
			text = StringUtil.replace(text, "\n", "<br>");
			text4 = _translateText(text);
			if (text4 != text)
			{
				return text4;
			}
			return text3;
		}
		
		private static string _translateText(string text)
		{
			string target = text;
			int num = target.Length;
			// Only keys of exactly this length are compared. With no bucket of that length the
			// text comes back unchanged, and when the bucket has no match the soft-label table is
			// tried.
			if (textTable_.Length <= num || textTable_[num] == null)
			{
				return text;
			}
			for (int i = 0; i < textTable_[num].Length; i++)
			{
				if (target.Equals(textTable_[num][i][0]))
				{
					return textTable_[num][i][1];
				}
			}
			text = translateSoftLabel(text);
			return text;
		}
		
		/// <summary>
		/// Index 0 gives the Japanese folder and index 1 the English one, matching JAPANESE and
		/// ENGLISH.
		/// </summary>
		public static string getFolder(int language)
		{
			return FOLDERS[language];
		}
		
		public static string getFolder()
		{
			return FOLDERS[get()];
		}
	}
}
