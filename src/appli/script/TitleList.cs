// Row: name,termGuest,termMoney,openScript(script),getScript(script),bonusScript(script),explain   (explain to the end of the line, a tab is a line break)
namespace appli.script
{
	/// <summary>
	/// One title: the yearly guests and money it needs, and the scripts run when it opens and when
	/// it is won.
	/// </summary>
	public class TitleList
	{
		// openScript/getScript rows {SCR_TYPE_*, index}
		public static readonly int SCR_TYPE_TALK = 0;
		public static readonly int SCR_TYPE_EV_MSG = 1;
		public static readonly int SCR_TYPE_NEWS = 2;
		public static readonly int SCR_TYPE_PARADE = 3;
		public static readonly int SCR_TYPE_DIALOG = 4;
		public static readonly int SCR_TYPE_ENDING = 5;

		// bonusScript rows {BONUS_SCR_CARD, card, count} or {BONUS_SCR_WORK/FOOD/MONEY, amount}
		public static readonly int BONUS_SCR_CARD = 0;
		public static readonly int BONUS_SCR_WORK = 1;
		public static readonly int BONUS_SCR_FOOD = 2;
		public static readonly int BONUS_SCR_MONEY = 3;

		public string name;
		public string explain;
		public int termGuest;
		public long termMoney;
		public int[][] openScript;
		public int[][] getScript;
		public int[][] bonusScript;

		public static TitleList load(string row)
		{
			TableReader r = new TableReader(row);
			TitleList data = new TitleList();
			data.name = r.next();
			data.termGuest = r.nextInt();
			data.termMoney = r.nextLong();
			data.openScript = r.nextScript();
			data.getScript = r.nextScript();
			data.bonusScript = r.nextScript();
			data.explain = r.rest();
			return data;
		}
	}
}
