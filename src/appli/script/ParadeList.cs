using mySystem.io;

// Row: type,paradeTime   (type 0-2 send vehicles at once, 3 halves the wait, 4 cuts it to 4/5, 5 luxury cars only; paradeTime in days)
namespace appli.script
{
	/// <summary>
	/// A parade: its kind and the days it has left. The running copy is saved with the map.
	/// </summary>
	public class ParadeList
	{
		public int type;
		public int paradeTime;

		public static ParadeList load(string row)
		{
			TableReader r = new TableReader(row);
			ParadeList data = new ParadeList();
			data.type = r.nextInt();
			data.paradeTime = r.nextInt();
			return data;
		}

		/// <summary>
		/// The table row stays as is; the copy is counted down.
		/// </summary>
		public ParadeList getCopy()
		{
			ParadeList copy = new ParadeList();
			copy.type = type;
			copy.paradeTime = paradeTime;
			return copy;
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, type);
			MyConnection.writeIntToSp(output, paradeTime);
		}

		public static ParadeList load(DataInputStream input)
		{
			ParadeList data = new ParadeList();
			data.type = MyConnection.readIntFromSp(input);
			data.paradeTime = MyConnection.readIntFromSp(input);
			return data;
		}
	}
}
