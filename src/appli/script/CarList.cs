// Row: vehicleType,imgID,openTerm,enterMaxMum,humanMaxNum,useHuman(list of HumanList rows, one per fan type)
namespace appli.script
{
	/// <summary>
	/// One kind of guest car or train.
	/// </summary>
	public class CarList
	{
		// Vehicle.TYPE_CAR or TYPE_TRAIN
		public int vehicleType;
		// vehicle image
		public int imgID;
		// 0 = always, 1 = needs its stop on the map
		public int openTerm;
		// most of this kind on the map at once
		public int enterMaxMum;
		public int humanMaxNum;
		public int[] useHuman;

		public static CarList load(string row)
		{
			TableReader r = new TableReader(row);
			CarList data = new CarList();
			data.vehicleType = r.nextInt();
			data.imgID = r.nextInt();
			data.openTerm = r.nextInt();
			data.enterMaxMum = r.nextInt();
			data.humanMaxNum = r.nextInt();
			data.useHuman = r.nextInts();
			return data;
		}
	}
}
