// Row: name,openPrice,guestPrice,guestPopular,addPopular,openPanel(list),findScript(script of {COMMAND,NAME,PARAM}),openScript(script of {harvest,amount}),cameGuest(script of {fanType,sex,amount})
namespace appli.script
{
	/// <summary>
	/// One tour: what opens it, what it costs per month to run, what each guest pays and which
	/// guests it draws.
	/// </summary>
	public class TourList
	{
		// findScript columns; COMMAND 0 = panel level, 1 = harvest count, 2 = fish caught
		public static readonly int FIND_SCRIPT_COMMAND = 0;
		public static readonly int FIND_SCRIPT_NAME = 1;
		public static readonly int FIND_SCRIPT_PARAM = 2;

		public string name;
		public int openPrice;
		public int guestPrice;
		// shown as is
		public string guestPopular;
		public int addPopular;
		// openPanel[0] below 0 = any panel
		public int[] openPanel;
		public int[][] findScript;
		public int[][] openScript;
		public int[][] cameGuest;

		public static TourList load(string row)
		{
			TableReader r = new TableReader(row);
			TourList data = new TourList();
			data.name = r.next();
			data.openPrice = r.nextInt();
			data.guestPrice = r.nextInt();
			data.guestPopular = r.next();
			data.addPopular = r.nextInt();
			data.openPanel = r.nextInts();
			data.findScript = r.nextScript();
			data.openScript = r.nextScript();
			data.cameGuest = r.nextScript();
			return data;
		}
	}
}
