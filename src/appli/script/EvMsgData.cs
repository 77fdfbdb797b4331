// Row: type,message   (type is an EventWindow.EVENT_TYPE_*; message to the end of the line, a tab is a line break, <0>.. are filled in)
namespace appli.script
{
	/// <summary>
	/// An event message window: the picture type and its text.
	/// </summary>
	public class EvMsgData
	{
		public int type;
		public string messegeText;

		public static EvMsgData load(string row)
		{
			TableReader r = new TableReader(row);
			EvMsgData data = new EvMsgData();
			data.type = r.nextInt();
			data.messegeText = r.rest();
			return data;
		}
	}
}
