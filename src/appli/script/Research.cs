using mySystem.io;

// Row: name,maxMoney,iconU,iconV,infinity,findScript(script),script(script),endScript(script),bonusScript(script)
namespace appli.script
{
	/// <summary>
	/// One research subject. maxMoney rises after each completion and is saved.
	/// </summary>
	public class Research
	{
		public static readonly int ICON_SIZE = 48;

		// script/endScript rows {EVENT_TYPE_*, index}, same codes as the fixed events
		public static readonly int EVENT_TYPE_TALK = 0;
		public static readonly int EVENT_TYPE_MESSAGE = 1;
		public static readonly int EVENT_TYPE_DIALOG = 4;
		public static readonly int EVENT_TYPE_NEWS = 5;

		// findScript rows; a first row starting below 0 opens the research from the start
		public static readonly int FIND_SCR_TITLE = 0;
		public static readonly int FIND_SCR_PANEL = 1;
		public static readonly int FIND_SCR_FISH = 2;
		public static readonly int FIND_SCR_HARVEST = 3;
		public static readonly int FIND_SCR_MONEY = 4;
		public static readonly int FIND_SCR_RESEARCH = 5;

		// bonusScript rows {BONUS_SCR_*, params...}
		public static readonly int BONUS_SCR_MAP_OK = 0;
		public static readonly int BONUS_SCR_NEW_ROAD = 1;
		public static readonly int BONUS_SCR_TRAIN = 2;
		public static readonly int BONUS_SCR_NEW_TRAIN = 3;
		public static readonly int BONUS_SCR_FIND_SEA = 4;
		public static readonly int BONUS_SCR_TOUR_OK = 5;
		public static readonly int BONUS_SCR_CARD = 6;
		public static readonly int BONUS_SCR_FISH_ITEM = 7;
		public static readonly int BONUS_SCR_PARADE = 8;
		public static readonly int BONUS_SCR_HARVEST = 9;
		public static readonly int BONUS_SCR_INFO_OFFICE = 10;
		public static readonly int BONUS_SCR_ADD_FUN = 11;

		public string name;
		public int maxMoney;
		public int iconU;
		public int iconV;
		// AppData.YES = can be done again and again
		public int infinity;
		public int[][] findScript;
		public int[][] script;
		public int[][] endScript;
		public int[][] bonusScript;

		public static Research load(string row)
		{
			TableReader r = new TableReader(row);
			Research data = new Research();
			data.name = r.next();
			data.maxMoney = r.nextInt();
			data.iconU = r.nextInt();
			data.iconV = r.nextInt();
			data.infinity = r.nextInt();
			data.findScript = r.nextScript();
			data.script = r.nextScript();
			data.endScript = r.nextScript();
			data.bonusScript = r.nextScript();
			return data;
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, maxMoney);
		}

		public void load(DataInputStream input)
		{
			maxMoney = MyConnection.readIntFromSp(input);
		}
	}
}
