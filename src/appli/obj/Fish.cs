// Row: name,sizeCategory,addParamSightseeing,addParamNature,addPramaPopular,addRate,panelCheck(list: eventType or 99 for the sea,lv),script(script of {fish,count})
namespace appli.obj
{
	/// <summary>
	/// A fish kind from the fish table, or one caught fish (fishState holds its size, where it was
	/// caught, its price and its kind).
	/// </summary>
	public class Fish
	{
		public static readonly int STATE_ID = 0;
		public static readonly int STATE_SIZE = 1;
		public static readonly int STATE_LIVING_AREA = 2;
		public static readonly int STATE_PRICE = 3;
		private static readonly int STATE_ALL_NUM = 4;

		public long[] fishState = new long[STATE_ALL_NUM];
		public string name;
		// 16-px icon column, and the FishSizeList row
		public int sizeCategory;
		// added to the panel params for each fish released into it
		public int addParamSightseeing;
		public int addParamNature;
		public int addPramaPopular;
		// weight of the fish among those of a fishing area
		public int addRate;
		// {panel event type, 1-based level} where it can appear
		public int[] panelCheck;
		// fish that must be released there first: {fish, count}
		public int[][] script;

		public static Fish loadDefData(string row)
		{
			string[] cells = row.Split(',');
			int p = 0;
			Fish fish = new Fish();
			fish.name = cells[p++].Trim();
			fish.sizeCategory = int.Parse(cells[p++].Trim());
			fish.addParamSightseeing = int.Parse(cells[p++].Trim());
			fish.addParamNature = int.Parse(cells[p++].Trim());
			fish.addPramaPopular = int.Parse(cells[p++].Trim());
			fish.addRate = int.Parse(cells[p++].Trim());
			fish.panelCheck = new int[int.Parse(cells[p++].Trim())];
			for (int i = 0; i < fish.panelCheck.Length; i++)
			{
				fish.panelCheck[i] = int.Parse(cells[p++].Trim());
			}
			fish.script = new int[int.Parse(cells[p++].Trim())][];
			for (int i = 0; i < fish.script.Length; i++)
			{
				fish.script[i] = new int[int.Parse(cells[p++].Trim())];
				for (int j = 0; j < fish.script[i].Length; j++)
				{
					fish.script[i][j] = int.Parse(cells[p++].Trim());
				}
			}
			return fish;
		}

		/// <summary>
		/// A caught fish of this kind.
		/// </summary>
		public Fish getCopy()
		{
			Fish fish = new Fish();
			fish.name = name;
			fish.sizeCategory = sizeCategory;
			fish.addParamSightseeing = addParamSightseeing;
			fish.addParamNature = addParamNature;
			fish.addPramaPopular = addPramaPopular;
			fish.addRate = addRate;
			fish.panelCheck = panelCheck;
			fish.script = script;
			System.Array.Copy(fishState, fish.fishState, fishState.Length);
			return fish;
		}
	}
}
