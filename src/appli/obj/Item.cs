using System.Collections.Generic;

// Row: type,name,addSkilPoint[MAX_LV](list),nextLvExp[MAX_LV](list)   (type = TYPE_*; rows of one type in item order)
namespace appli.obj
{
	/// <summary>
	/// One piece of fishing tackle: its power and the exp needed for each level. The player's
	/// stock of each piece is an int[2] indexed by EXP and HAVE.
	/// </summary>
	public class Item
	{
		public static readonly int TYPE_LURE = 0;
		public static readonly int TYPE_ROD = 1;
		public static readonly int TYPE_REEL = 2;
		public static readonly int TYPE_LINE = 3;
		public static readonly int TYPE_ALL_NUM = 4;

		public static readonly int EXP = 0;
		public static readonly int HAVE = 1;

		public static readonly int MAX_LV = 10;

		public string name;
		// power by level (0-based)
		public int[] addSkilPoint;
		// total exp at which each level starts
		public int[] nextLvExp;

		/// <summary>
		/// Returns the items grouped by type: [type][n].
		/// </summary>
		public static Item[][] load(string[] rows)
		{
			List<Item>[] lists = new List<Item>[TYPE_ALL_NUM];
			for (int i = 0; i < lists.Length; i++)
			{
				lists[i] = new List<Item>();
			}
			for (int i = 0; i < rows.Length; i++)
			{
				string[] cells = rows[i].Split(',');
				int p = 0;
				int type = int.Parse(cells[p++].Trim());
				Item item = new Item();
				item.name = cells[p++].Trim();
				item.addSkilPoint = new int[int.Parse(cells[p++].Trim())];
				for (int j = 0; j < item.addSkilPoint.Length; j++)
				{
					item.addSkilPoint[j] = int.Parse(cells[p++].Trim());
				}
				item.nextLvExp = new int[int.Parse(cells[p++].Trim())];
				for (int j = 0; j < item.nextLvExp.Length; j++)
				{
					item.nextLvExp[j] = int.Parse(cells[p++].Trim());
				}
				lists[type].Add(item);
			}
			Item[][] items = new Item[TYPE_ALL_NUM][];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = lists[i].ToArray();
			}
			return items;
		}
	}
}
