using mySystem.io;

// Row: name,price,cardRank,shopHaveNum,defType,changeAfter,fishingAreaType,addPoints_(list: sightseeing,popular,nature),explain   (explain to the end of the line)
namespace appli.script
{
	/// <summary>
	/// One card kind. The shop stock (shopHaveNum) changes in play and is saved.
	/// </summary>
	public class CardList
	{
		// defType: 0 is a plain change card
		public static readonly int TYPE_CONNECT = 1;
		public static readonly int TYPE_DESTROY = 2;
		public static readonly int TYPE_UN_CONNECT = 3;

		public int ID;
		public string name;
		public string explain;
		public int price;
		// 1 to 5
		public int cardRank;
		// 0 = not sold, above 0 = sold once, below 0 = always sold
		public int shopHaveNum;
		public int defType;
		// the panel made by the card
		public int changeAfter;
		// -1 = not a fishing area card
		public int fishingAreaType;
		public int[] addPoints_;

		public static CardList load(string row, int index)
		{
			TableReader r = new TableReader(row);
			CardList data = new CardList();
			data.ID = index;
			data.name = r.next();
			data.price = r.nextInt();
			data.cardRank = r.nextInt();
			data.shopHaveNum = r.nextInt();
			data.defType = r.nextInt();
			data.changeAfter = r.nextInt();
			data.fishingAreaType = r.nextInt();
			data.addPoints_ = r.nextInts();
			data.explain = r.rest();
			return data;
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, shopHaveNum);
		}

		public void load(DataInputStream input)
		{
			shopHaveNum = MyConnection.readIntFromSp(input);
		}
	}
}
