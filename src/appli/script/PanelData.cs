// Row: defName,connectAddParam,panelName[MAX_LV](list),harvestList(list),harvestRate(list),harvestGetLv(list),itemList[MAX_LV](list),presentScript(script of {PRESENT_TYPE_*,value})
// The file starts with one header line. Lists are "count,items"; scripts are "rows,(count,items)...".
namespace appli.script
{
	/// <summary>
	/// One panel (event) type: its names per level, what it harvests and what its present box may
	/// hold. The statics hold the harvest table that BootForm reads (one row per harvest:
	/// type,name,drawX,drawY,foodMaxUp,workMaxUp,moneyMaxUp,cardMaxUp,successRate).
	/// </summary>
	public class PanelData
	{
		public static readonly int MAX_LV = 6;

		// harvestTypeList values
		public static readonly int HARVEST_TYPE_WORK = 0;
		public static readonly int HARVEST_TYPE_FOOD = 1;
		public static readonly int HARVEST_TYPE_SIGHTSEEING = 2;

		// present box results, in the order of the result texts
		public static readonly int PRESENT_TYPE_NONE = 0;
		public static readonly int PRESENT_TYPE_FOOD = 1;
		public static readonly int PRESENT_TYPE_WORK_POINT = 2;
		public static readonly int PRESENT_TYPE_MONEY = 3;
		public static readonly int PRESENT_TYPE_CARD = 4;
		public static readonly int PRESENT_TYPE_HARVEST = 5;

		public static string[] harvestNameList;
		public static int[] harvestTypeList;
		public static int[] harvestDrawX;
		public static int[] harvestDrawY;
		public static int[] harvestFoodMaxUp;
		public static int[] harvestWorkMaxUp;
		public static int[] harvestMoneyMaxUp;
		public static int[] harvestCardMaxUp;
		public static int[] harvestSuccessRate;

		public string defName;
		public int connectAddParam;
		public string[] panelName;
		// harvest id per slot (-1 = empty), its amount and the 1-based level that opens it
		public int[] harvestList;
		public int[] harvestRate;
		public int[] harvestGetLv;
		// the special harvest of the present box per level
		public int[] itemList;
		public int[][] presentScript;

		public static PanelData load(string row)
		{
			TableReader r = new TableReader(row);
			PanelData data = new PanelData();
			data.defName = r.next();
			data.connectAddParam = r.nextInt();
			data.panelName = new string[r.nextInt()];
			for (int i = 0; i < data.panelName.Length; i++)
			{
				data.panelName[i] = r.next();
			}
			data.harvestList = r.nextInts();
			data.harvestRate = r.nextInts();
			data.harvestGetLv = r.nextInts();
			data.itemList = r.nextInts();
			data.presentScript = r.nextScript();
			return data;
		}
	}
}
