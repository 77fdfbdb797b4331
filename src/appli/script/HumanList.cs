// Row: imgID,funType,sex,stayTime   (funType = FieldMapManager.HUMAN_TYPE_*, sex 0 man / 1 woman, stayTime in ticks)
namespace appli.script
{
	/// <summary>
	/// One kind of guest: the picture, the fan group and sex it counts for, and how long it stays.
	/// </summary>
	public class HumanList
	{
		public int imgID;
		public int funType;
		public int sex;
		public int stayTime;

		public static HumanList load(string row)
		{
			TableReader r = new TableReader(row);
			HumanList data = new HumanList();
			data.imgID = r.nextInt();
			data.funType = r.nextInt();
			data.sex = r.nextInt();
			data.stayTime = r.nextInt();
			return data;
		}
	}
}
