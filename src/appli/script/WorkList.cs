// Row: workName,type,workPoint,workCost,workTime,addPoint[3](list: sightseeing,popular,nature),term(list: eventType,lv),cardCreateRate,cardCreateType_A,cardCreateType_B,cardCreateType_C
namespace appli.script
{
	/// <summary>
	/// One construction job. The statics hold the card table that BootForm reads (one row per
	/// card: class,cardType,absNum).
	/// </summary>
	public class WorkList
	{
		// addPoint indexes
		public static readonly int ADD_SIGHTSEEING = 0;
		public static readonly int ADD_POPULAR = 1;
		public static readonly int ADD_NATURE = 2;

		public static int[] getCardClass;
		public static int[] getCardType;
		public static int[] getCardAbsNum;

		public string workName;
		// 0 = any panel, 1 = fishing areas only
		public int type;
		public int workPoint;
		public int workCost;
		// in tenths of a day
		public int workTime;
		public int[] addPoint;
		// {event type, 1-based level} that opens the job
		public int[] term;
		public int cardCreateRate;
		public int cardCreateType_A;
		public int cardCreateType_B;
		public int cardCreateType_C;

		public static WorkList load(string row)
		{
			TableReader r = new TableReader(row);
			WorkList data = new WorkList();
			data.workName = r.next();
			data.type = r.nextInt();
			data.workPoint = r.nextInt();
			data.workCost = r.nextInt();
			data.workTime = r.nextInt();
			data.addPoint = r.nextInts();
			data.term = r.nextInts();
			data.cardCreateRate = r.nextInt();
			data.cardCreateType_A = r.nextInt();
			data.cardCreateType_B = r.nextInt();
			data.cardCreateType_C = r.nextInt();
			return data;
		}
	}
}
