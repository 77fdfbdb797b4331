using mySystem.io;

// Row: charID,charName,appearNum,completeFun(list: fanType,sex),funParam(list: fanType,sex,fans),appearScript(script),goodEventScript(script),badEventScript(script),goodRepParam,badRepParam
namespace appli.script
{
	/// <summary>
	/// A guest who visits when a fan group levels up. appearNum counts the sure visits left (0 =
	/// never, below 0 = by chance only) and is saved.
	/// </summary>
	public class GuestEvent
	{
		// appearScript rows: {PANEL, type, lv}, {FISH, fish, count}, {CONNECT, type, lv, type, lv...}
		public static readonly int APPEAR_SCRIPT_PANEL = 0;
		public static readonly int APPEAR_SCRIPT_FISH = 1;
		public static readonly int APPEAR_SCRIPT_CONNECT = 2;

		// event script commands
		public static readonly int EVENT_SCR_STR_NAME = 0;
		public static readonly int EVENT_SCR_HARVEST = 1;
		public static readonly int EVENT_SCR_TALK = 2;
		public static readonly int EVENT_SCR_EV_MSG = 3;
		public static readonly int EVENT_SCR_PARADE = 4;
		public static readonly int EVENT_SCR_CARD = 5;
		public static readonly int EVENT_SCR_ITEM_EXP = 6;
		public static readonly int EVENT_SCR_MONEY = 7;
		public static readonly int EVENT_SCR_WORK = 8;
		public static readonly int EVENT_SCR_FOOD = 9;
		public static readonly int EVENT_SCR_NEWS = 10;
		public static readonly int EVENT_SCR_DIALOG = 11;

		public int charID;
		public string charName;
		public int appearNum;
		public int[] completeFun;
		public int[] funParam;
		public int[][] appearScript;
		public int[][] goodEventScript;
		public int[][] badEventScript;
		// tab-separated texts for <0>, <1>...
		public string goodRepParam;
		public string badRepParam;

		public static GuestEvent load(string row)
		{
			TableReader r = new TableReader(row);
			GuestEvent data = new GuestEvent();
			data.charID = r.nextInt();
			data.charName = r.next();
			data.appearNum = r.nextInt();
			data.completeFun = r.nextInts();
			data.funParam = r.nextInts();
			data.appearScript = r.nextScript();
			data.goodEventScript = r.nextScript();
			data.badEventScript = r.nextScript();
			data.goodRepParam = r.next();
			data.badRepParam = r.next();
			return data;
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, appearNum);
		}

		public void load(DataInputStream input)
		{
			appearNum = MyConnection.readIntFromSp(input);
		}
	}
}
