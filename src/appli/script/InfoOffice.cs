// Row: name,price,cost,script(script of {COMMAND_TYPE,COMMAND_NAME,COMMAND_NUM}),cameGuest(script of {fanType,sex,amount})
namespace appli.script
{
	/// <summary>
	/// One info office service: what a guest pays for it, its monthly cost, what opens it and
	/// which guests it draws.
	/// </summary>
	public class InfoOffice
	{
		public static readonly int COMMAND_TYPE = 0;
		public static readonly int COMMAND_NAME = 1;
		public static readonly int COMMAND_NUM = 2;

		public static readonly int SCR_TYPE_NONE = 0;
		public static readonly int SCR_TYPE_FISH = 1;
		public static readonly int SCR_TYPE_HARVEST = 2;

		public string name;
		public int price;
		public int cost;
		public int[][] script;
		public int[][] cameGuest;

		public static InfoOffice load(string row)
		{
			TableReader r = new TableReader(row);
			InfoOffice data = new InfoOffice();
			data.name = r.next();
			data.price = r.nextInt();
			data.cost = r.nextInt();
			data.script = r.nextScript();
			data.cameGuest = r.nextScript();
			return data;
		}
	}
}
