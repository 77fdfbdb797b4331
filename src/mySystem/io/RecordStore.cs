using System;
using System.IO;
using appli.resource;
using bririlin.unity.util;

namespace mySystem.io
{
	/// <summary>
	/// Imitates the MIDP RecordStore with 0-based record ids. AppData.RS_SYSTEM is kept in files
	/// under the persistent data path, one file per record, so saves outlive the program.
	/// AppData.RS_RESOURCE is read-only: record id is the packaged archive named by
	/// AppData.RSFILENAMESS[RS_RESOURCE][id].
	/// </summary>
	public class RecordStore
	{
		private int store_;

		private RecordStore(int store)
		{
			store_ = store;
		}

		private static string _dir(int store)
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, "rs" + store);
		}

		private static string _path(int store, int rec)
		{
			return Path.Combine(_dir(store), rec + ".rec");
		}

		/// <summary>
		/// Creates the persistent store RS_SYSTEM, still without records.
		/// </summary>
		public static void createRecordStore()
		{
			try
			{
				Directory.CreateDirectory(_dir(AppData.RS_SYSTEM));
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw new NotPermitException(NotPermitException.PermissionType.Storage, "RecordStore.createRecordStore", e);
			}
		}

		/// <summary>
		/// Never throws for a store that does not exist yet: it is opened empty.
		/// </summary>
		public static RecordStore openRecordStore(int store)
		{
			return new RecordStore(store);
		}

		public static byte[] readRecord(int store, int rec)
		{
			if (store == AppData.RS_RESOURCE)
			{
				// A missing archive throws, as a missing RS_SYSTEM record does.
				string name = AppData.RSFILENAMESS[store][rec];
				byte[] data = Storage.read(Storage.MEDIA_RESOURCE, false, name);
				if (data == null)
				{
					throw new FileNotFoundException(name);
				}
				return data;
			}
			return File.ReadAllBytes(_path(store, rec));
		}

		public static void writeRecord(int store, int rec, byte[] data)
		{
			try
			{
				Directory.CreateDirectory(_dir(store));
				File.WriteAllBytes(_path(store, rec), data);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw new NotPermitException(NotPermitException.PermissionType.Storage, "RecordStore.writeRecord", e);
			}
		}

		/// <summary>
		/// Records are numbered 0, 1, 2... without gaps, so this counts the files from 0 up.
		/// </summary>
		public int getNumRecords()
		{
			int n = 0;
			while (File.Exists(_path(store_, n)))
			{
				n++;
			}
			return n;
		}

		public int getRecordSize(int rec)
		{
			return (int)new FileInfo(_path(store_, rec)).Length;
		}

		public byte[] readRecord(int rec)
		{
			return readRecord(store_, rec);
		}

		public void writeRecord(int rec, byte[] data)
		{
			writeRecord(store_, rec, data);
		}

		/// <summary>
		/// Appends a record of size zero bytes; its id is the record count before the call.
		/// </summary>
		public void addRecord(int size)
		{
			writeRecord(store_, getNumRecords(), new byte[size]);
		}

		/// <summary>
		/// Every write goes to its file at once, so there is nothing left to flush.
		/// </summary>
		public void closeRecordStore()
		{
		}
	}
}
