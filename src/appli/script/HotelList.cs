// Row: name,hotelType,price,cost,checkLv,script(script of {CHECK_SCR_TYPE,CHECK_EFFECT_TYPE,CHECK_EFFECT_NUM})
namespace appli.script
{
	/// <summary>
	/// One hotel dish: the price a guest pays, the monthly cost, the hotel kind it is served at
	/// and what opens it. guestDefRatio is the 12-line table BootForm reads after this one.
	/// </summary>
	public class HotelList
	{
		public static readonly int CHECK_SCR_TYPE = 0;
		public static readonly int CHECK_EFFECT_TYPE = 1;
		public static readonly int CHECK_EFFECT_NUM = 2;

		public static readonly int SCR_TYPE_NONE = 0;
		public static readonly int SCR_TYPE_FISH = 1;
		public static readonly int SCR_TYPE_CONNECT = 2;
		public static readonly int SCR_TYPE_HARVEST = 3;

		public static int[][][] guestDefRatio;

		public string name;
		// 0 minshuku, 1 onsen inn, 2 hotel
		public int hotelType;
		public int price;
		public int cost;
		// 1-based panel level needed; below 0 = open from the start
		public int checkLv;
		public int[][] script;

		public static HotelList load(string row)
		{
			TableReader r = new TableReader(row);
			HotelList data = new HotelList();
			data.name = r.next();
			data.hotelType = r.nextInt();
			data.price = r.nextInt();
			data.cost = r.nextInt();
			data.checkLv = r.nextInt();
			data.script = r.nextScript();
			return data;
		}
	}
}
