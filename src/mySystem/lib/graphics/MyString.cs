namespace mySystem.lib.graphics
{
	/// <summary>
	/// Text held as pages of lines (a plain line list is one page), with three int settings.
	/// The callers only construct it; what the three ints control is not shown by the code, so
	/// they are only kept.
	/// </summary>
	public class MyString
	{
		protected string[][] pages_;
		protected int[] params_;

		public MyString(string[][] pages, int p0, int p1, int p2)
		{
			pages_ = pages;
			params_ = new int[] { p0, p1, p2 };
		}

		public MyString(string[] lines, int p0, int p1, int p2)
			: this(new string[][] { lines }, p0, p1, p2)
		{
		}

		public string[] getPage(int page)
		{
			return pages_[page];
		}
	}
}
