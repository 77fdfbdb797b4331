/*
 * String and drawing helpers. LT translates text through Language and, in two overloads,
 * substitutes one argument through StringUtil.replace. LF builds a TextFormat. drawString2 lays
 * text out in a box in the graphics' current color.
 */
using mySystem.ui;
using mySystem.util;

namespace ext.util
{
	//拡張関数ユーティリティクラス
	public static class Lib
	{
		public static string LT(this string text)
		{
			return Language.translateText(text);
		}
		
		/// <summary>
		/// Unlike the other two overloads, this one is not an extension method, so it must be
		/// called as Lib.LT(text, arg).
		/// </summary>
		public static string LT(string text, string arg)
		{
			return replace(Language.translateText(text), arg);
		}
		
		public static string LT(this string text, int arg)
		{
			return replace(Language.translateText(text), arg.ToString());
		}
		
		public static TextFormat LF(this string format)
		{
			return TextFormat.create(format);
		}
		
		public static string replace(string text, string arg)
		{
			return StringUtil.replace(text, arg);
		}
		
		public static void drawString2(Graphics g, string str, int x, int y, int w, int h, int anchor)
		{
			// Passes a null format, leaving the formatting choice to TextLayout.
			drawString2(null, g, str, x, y, w, h, anchor);
		}
		
		public static void drawString2(TextFormat lf, Graphics g, string str, int x, int y, int w, int h, int anchor)
		{
			TextLayout.draw(lf, g, str, x, y, w, h, g.getColor(), 0, anchor);
		}
		
		public static bool jp()
		{
			return Language.japanese();
		}
		
		public static bool en()
		{
			return Language.english();
		}
	}
}
