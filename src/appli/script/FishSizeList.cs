// Row: minSize,maxSize,price   (one row per fish sizeCategory; sizes in cm, price per cm)
namespace appli.script
{
	/// <summary>
	/// The size range and price of the fish of one size category.
	/// </summary>
	public class FishSizeList
	{
		public int minSize;
		public int maxSize;
		public int price;

		public static FishSizeList load(string row)
		{
			TableReader r = new TableReader(row);
			FishSizeList data = new FishSizeList();
			data.minSize = r.nextInt();
			data.maxSize = r.nextInt();
			data.price = r.nextInt();
			return data;
		}
	}
}
