// Table: a header line "fishName,popularName,natureName", then three lines with the row counts
// of the fish, popular and nature rankings, then the rows. Row: getScript(script).
// Rows go from top 200 (row 0) to top 1 (row 7).
namespace appli.script
{
	/// <summary>
	/// One ranking step and the conditions that reach it.
	/// </summary>
	public class Ranking
	{
		// row index of each rank step
		public static readonly int COM_RANK_IN_100 = 1;
		public static readonly int COM_RANK_IN_50 = 2;
		public static readonly int COM_RANK_IN_20 = 3;
		public static readonly int COM_RANK_IN_10 = 4;
		public static readonly int COM_RANK_IN_5 = 5;
		public static readonly int COM_RANK_IN_3 = 6;
		public static readonly int COM_RANK_IN_1 = 7;

		// getScript rows: {RANK, step}, {FISH, fish or -99 for any, size}, {ALL_SIGHTSEEING, value},
		// {ALL_NATURE, value}, {PANEL, type, 0 sightseeing / 1 nature, value}
		public static readonly int COMMNAD_TYPE_RANK = 0;
		public static readonly int COMMNAD_TYPE_FISH = 1;
		public static readonly int COMMNAD_TYPE_ALL_SIGHTSEEING = 2;
		public static readonly int COMMNAD_TYPE_ALL_NATURE = 3;
		public static readonly int COMMNAD_TYPE_PANEL = 4;

		public static string[] rankName;

		public int[][] getScript;

		/// <summary>
		/// Reads the header at pos and returns the next position.
		/// </summary>
		public static int load2(string[] rows, int pos)
		{
			rankName = mySystem.ui.MyCanvas.split(rows[pos], ",");
			return pos + 1;
		}

		public static Ranking load(string row)
		{
			TableReader r = new TableReader(row);
			Ranking data = new Ranking();
			data.getScript = r.nextScript();
			return data;
		}
	}
}
