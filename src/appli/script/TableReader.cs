namespace appli.script
{
	/// <summary>
	/// Reads the fields of one comma-separated table row in order. A list is written as its
	/// count followed by the items ("3,5,6,7"); a script (int[][]) as its row count followed by
	/// each row as a list ("2,3,0,5,1,2,1,4" is {{0,5,1},{1,4}}).
	/// </summary>
	internal class TableReader
	{
		private string[] cells_;
		private int pos_;

		public TableReader(string line)
		{
			cells_ = line.Split(',');
			pos_ = 0;
		}

		public int nextInt()
		{
			return int.Parse(cells_[pos_++].Trim());
		}

		public long nextLong()
		{
			return long.Parse(cells_[pos_++].Trim());
		}

		public string next()
		{
			return cells_[pos_++].Trim();
		}

		/// <summary>
		/// The rest of the row as one text, commas included.
		/// </summary>
		public string rest()
		{
			string text = string.Join(",", cells_, pos_, cells_.Length - pos_);
			pos_ = cells_.Length;
			return text;
		}

		public int[] nextInts()
		{
			int[] list = new int[nextInt()];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = nextInt();
			}
			return list;
		}

		public int[][] nextScript()
		{
			int[][] script = new int[nextInt()][];
			for (int i = 0; i < script.Length; i++)
			{
				script[i] = nextInts();
			}
			return script;
		}
	}
}
