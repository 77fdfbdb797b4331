// Row: changeType,changeTargetType,changeAfter,changeScript(script of {EFFECT_TYPE,EFFECT_NUM})
namespace appli.script
{
	/// <summary>
	/// One panel change: the panel it applies to, what it becomes and what it needs (cards used,
	/// or connected panels).
	/// </summary>
	public class ChangeList
	{
		// a change made by using cards on the panel
		public static readonly int CHANGE_TYPE_CARD = 0;

		// changeScript columns: card or panel type, and how many
		public static readonly int EFFECT_TYPE = 0;
		public static readonly int EFFECT_NUM = 1;

		public int changeType;
		public int changeTargetType;
		public int changeAfter;
		public int[][] changeScript;

		public static ChangeList load(string row)
		{
			TableReader r = new TableReader(row);
			ChangeList data = new ChangeList();
			data.changeType = r.nextInt();
			data.changeTargetType = r.nextInt();
			data.changeAfter = r.nextInt();
			data.changeScript = r.nextScript();
			return data;
		}
	}
}
