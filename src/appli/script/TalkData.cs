// Row: charID,charName,text   (text to the end of the line; "#@" starts a new page, a tab is a line break)
namespace appli.script
{
	/// <summary>
	/// One talk: who speaks and the pages said. Rows are indexed by line number, so an empty line
	/// keeps its place as an empty talk.
	/// </summary>
	public class TalkData
	{
		public int charID;
		public string charName;
		public string[] talkList;

		public static TalkData[] load(string[] rows)
		{
			TalkData[] list = new TalkData[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				TalkData data = new TalkData();
				data.charID = -1;
				data.charName = string.Empty;
				data.talkList = new string[0];
				if (0 < rows[i].Trim().Length)
				{
					TableReader r = new TableReader(rows[i]);
					data.charID = r.nextInt();
					data.charName = r.next();
					data.talkList = r.rest().Split(new string[] { "#@" }, System.StringSplitOptions.None);
				}
				list[i] = data;
			}
			return list;
		}
	}
}
