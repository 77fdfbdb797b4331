/*
 * Exercises the game's storage and network helpers through their public calls and, for internal
 * stream and string types, through reflection. Each test builds its own input: a new temporary
 * folder for the record store, Property bundles written with toByteArray and loaded into bundles
 * of another shape, an archive assembled byte by byte in memory, and, for HTTP, both a closed
 * loopback port and a local StubServer. The record store test needs FreshDataFolder to run first,
 * since the store works under Unity's persistent data path. The HTTP test reads Http's error state
 * right after each connect, because the next call replaces it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using appli.resource;
using mySystem.io;
using mySystem.util;
using Xunit;

namespace Appli.Tests
{
	/// <summary>
	/// Framework part 1 (mySystem.io, mySystem.util): the record store, the Property save format,
	/// the resource archive reader and the HTTP error state, used the way the game uses them.
	/// </summary>
	public class FrameworkIoTests
	{
		/// <summary>
		/// Each call makes a new folder with a GUID name, so no test sees records from another test
		/// or run.
		/// </summary>
		private static void FreshDataFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "t1-io-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Setting this path is what points RecordStore at the empty folder.
			UnityEngine.Application.persistentDataPath = dir;
		}

		// RS_SYSTEM as BootForm.initApp builds it; loadSystem decides "first boot" from getNumRecords.
		[Fact]
		public void RecordStore_SystemStoreCreatedByInitApp_KeepsRecordsAcrossReopen()
		{
			FreshDataFolder();
			Assert.Equal(0, RecordStore.openRecordStore(AppData.RS_SYSTEM).getNumRecords());

			RecordStore.createRecordStore();
			RecordStore rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
			// Five records in all: the first is 4096 bytes and the other four are 100352 each; the
			// checks below expect RSSYS_SYSSAVE to name the small one and RSSYS_AUTO2 a large one.
			rs.addRecord(4096);
			for (int i = 0; i < 4; i++)
			{
				rs.addRecord(100352);
			}
			rs.closeRecordStore();

			byte[] save = Encoding.UTF8.GetBytes("slot two");
			// The static writeRecord works on a closed store by its name; the reopen below shows
			// the bytes were kept.
			RecordStore.writeRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE2, save);

			RecordStore again = RecordStore.openRecordStore(AppData.RS_SYSTEM);
			Assert.Equal(5, again.getNumRecords());
			Assert.Equal(4096, again.getRecordSize(AppData.RSSYS_SYSSAVE));
			Assert.Equal(100352, again.getRecordSize(AppData.RSSYS_AUTO2));
			// The 8-byte save reads back as exactly those 8 bytes, not padded to the size the
			// record was added with.
			Assert.Equal(save, again.readRecord(AppData.RSSYS_SAVE2));
			// A record that was added but never written reads back as that many zero bytes.
			Assert.Equal(new byte[4096], RecordStore.readRecord(AppData.RS_SYSTEM, AppData.RSSYS_SYSSAVE));
			// A record that was never added throws rather than reading as empty.
			Assert.ThrowsAny<IOException>(() => again.readRecord(5));
		}

		// The game's byte streams and StringUtil are internal to its assembly.
		private static Type Internal(string name)
		{
			// The true argument makes a misspelt type name throw instead of returning null.
			return typeof(Property).Assembly.GetType(name, true);
		}

		// AppData.saveSystem / loadSystem: Sp fields in bins[0], the bundle (with nested bundles) in
		// the record, read back into a bundle made from the defaults.
		[Fact]
		public void Property_SystemSaveWrittenWithSpWriters_LoadsBackWithNestedBundles()
		{
			// ByteArrayOutputStream is internal, so it is created by reflection and used only
			// through its public base type.
			OutputStream bos = (OutputStream)Activator.CreateInstance(Internal("mySystem.io.ByteArrayOutputStream"));
			DataOutputStream dos = new DataOutputStream(bos);
			MyConnection.writeStringToSp(dos, "START");
			MyConnection.writeIntArrayToSp(dos, new int[] { 3, -70000 });
			MyConnection.writeStringArrayToSp(dos, new string[] { "名前", null });
			MyConnection.writeLongToSp(dos, 5000000000L);
			// A null array is written as well, and below it reads back as null rather than as an
			// empty array.
			MyConnection.writeIntArrayToSp(dos, null);
			MyConnection.writeStringToSp(dos, "END");
			byte[] blob = (byte[])bos.GetType().GetMethod("toByteArray", Type.EmptyTypes).Invoke(bos, null);
			dos.close();

			Property inner = new Property(null, new int[] { 9 }, null, new string[] { "in" }, null);
			Property saved = new Property(new Property[] { inner }, new int[] { 1, 2 }, new long[] { -1L },
				new string[] { "園" }, new byte[][] { new byte[0] });
			// The Sp stream goes into bins[0] as raw bytes, the slot the system save keeps it in.
			saved.bins[0] = blob;
			byte[] record = saved.toByteArray();

			// The bundle has the saved shape but default values; load fills it in place.
			Property loaded = new Property(new Property[] { new Property() }, new int[2], new long[1],
				new string[1], new byte[][] { new byte[0] });
			loaded.load(record);
			Assert.Equal(new int[] { 1, 2 }, loaded.ints);
			Assert.Equal(new long[] { -1L }, loaded.lngs);
			Assert.Equal("園", loaded.strs[0]);
			Assert.Equal(new int[] { 9 }, loaded.pros[0].ints);
			Assert.Equal("in", loaded.pros[0].strs[0]);

			// The reads must follow the write order with matching types, or every later value is
			// misread.
			DataInputStream dis = new DataInputStream(
				(InputStream)Activator.CreateInstance(Internal("mySystem.io.ByteArrayInputStream"), new object[] { loaded.bins[0] }));
			Assert.Equal("START", MyConnection.readStringToSp(dis));
			Assert.Equal(new int[] { 3, -70000 }, MyConnection.readIntArrayFromSp(dis));
			Assert.Equal(new string[] { "名前", null }, MyConnection.readStringArrayFromSp(dis));
			Assert.Equal(5000000000L, MyConnection.readLongFromSp(dis));
			Assert.Null(MyConnection.readIntArrayFromSp(dis));
			Assert.Equal("END", MyConnection.readStringToSp(dis));
		}

		// A save from another version loads into the current defaults: every existing array keeps
		// its length, extra items are dropped, missing ones keep the default, and a nested bundle
		// keeps the fields the stream lacks.
		[Fact]
		public void Property_LoadIntoDefaults_KeepsExistingArrayLengths()
		{
			Property older = new Property(
				new Property[] { new Property(null, new int[] { 5 }, null, null, null), new Property(), new Property() },
				new int[] { 10, 20, 30 }, new long[] { 7L }, new string[] { "a", "b", "c" },
				new byte[][] { new byte[] { 1 } });

			Property current = new Property(
				new Property[] { new Property(null, new int[] { 0, 66 }, null, new string[] { "keep" }, null) },
				new int[] { 0, 0 }, new long[] { 1L, 2L }, new string[] { "x", "y", "z", "w" },
				new byte[][] { new byte[0], new byte[] { 8 } });
			current.load(older.toByteArray());

			// The current length of each array sets the result. For ints, 2 of the 3 values are
			// kept: 10, 20. For lngs, 7 replaces 1 and 2 stays. For strs, a, b, c replace x, y, z
			// and w stays. Only the first nested bundle is kept; its 66 stays, and its "keep"
			// stays too, because the saved nested bundle had no strings.
			Assert.Equal(new int[] { 10, 20 }, current.ints);
			Assert.Equal(new long[] { 7L, 2L }, current.lngs);
			Assert.Equal(new string[] { "a", "b", "c", "w" }, current.strs);
			Assert.Equal(new byte[][] { new byte[] { 1 }, new byte[] { 8 } }, current.bins);
			Assert.Single(current.pros);
			Assert.Equal(new int[] { 5, 66 }, current.pros[0].ints);
			Assert.Equal(new string[] { "keep" }, current.pros[0].strs);
		}

		/// <summary>
		/// Writes v as four bytes, high byte first.
		/// </summary>
		private static void Int(MemoryStream s, int v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		/// <summary>Archive bytes in the framework.md §5 layout; each blob entry is a length and the content.</summary>
		private static byte[] Archive(string[] names, byte[][] contents, byte[] flags)
		{
			// The contents go into a separate stream first, so each entry's offset is known before
			// the header is written.
			MemoryStream blob = new MemoryStream();
			int[] offsets = new int[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				offsets[i] = (int)blob.Length;
				Int(blob, contents[i].Length);
				blob.Write(contents[i], 0, contents[i].Length);
			}
			MemoryStream all = new MemoryStream();
			// The layout is: a zero int, the blob length, the entry count, each name as a length
			// plus its UTF-8 bytes, all offsets, all lengths, one flag byte per entry, then the
			// blob.
			Int(all, 0);
			Int(all, (int)blob.Length);
			Int(all, names.Length);
			foreach (string n in names)
			{
				byte[] b = Encoding.UTF8.GetBytes(n);
				Int(all, b.Length);
				all.Write(b, 0, b.Length);
			}
			foreach (int o in offsets) Int(all, o);
			foreach (byte[] c in contents) Int(all, c.Length);
			all.Write(flags, 0, flags.Length);
			blob.WriteTo(all);
			return all.ToArray();
		}

		// The overload BootForm calls for its lists.
		private static string[] LoadStringArray(JarInflater jar, string name, bool zeroSkip)
		{
			// Naming the exact parameter types picks this overload of loadStringArray and not the
			// others.
			return (string[])Internal("mySystem.util.StringUtil").GetMethod("loadStringArray", new Type[] { typeof(JarInflater), typeof(string), typeof(bool) })
				.Invoke(null, new object[] { jar, name, zeroSkip });
		}

		[Fact]
		public void JarInflater_ReadsEntriesOfTheArchiveFormat_AndMissingOnesAsNull()
		{
			byte[] big = new byte[3000];
			for (int i = 0; i < big.Length; i++) big[i] = (byte)(i * 7);
			// The list has an empty line and a line padded with spaces. The empty line is dropped
			// only when zeroSkip is true, and the spaces around 海 are kept either way.
			byte[] list = Encoding.UTF8.GetBytes("bgm_title\n\n 海 \nbgm_end");
			JarInflater jar = new JarInflater(Archive(
				new string[] { "big.png", "bgmlist.txt", "packed.bin" },
				new byte[][] { big, list, new byte[] { 1, 2 } },
				new byte[] { 0, 0, 1 }));

			Assert.Equal(big, jar.getData("big.png"));
			// getSize still finds the entry when the name has spaces around it.
			Assert.Equal(list.Length, jar.getSize(" bgmlist.txt "));
			Assert.Equal(new string[] { "bgm_title", " 海 ", "bgm_end" }, LoadStringArray(jar, "bgmlist.txt", true));
			Assert.Equal(new string[] { "bgm_title", "", " 海 ", "bgm_end" }, LoadStringArray(jar, "bgmlist.txt", false));
			// Deflated entries are not supported.
			Assert.ThrowsAny<Exception>(() => jar.getData("packed.bin"));

			// A missing entry throws nothing: exist is false, the size is -1, and data, stream and
			// string list are all null.
			Assert.False(jar.exist("selist.txt"));
			Assert.Equal(-1, jar.getSize("selist.txt"));
			Assert.Null(jar.getData("selist.txt"));
			Assert.Null(jar.getInputStream("selist.txt"));
			Assert.Null(LoadStringArray(jar, "selist.txt", true));

			jar.close();
			// After close, not even an entry that was read earlier is found.
			Assert.False(jar.exist("big.png"));
		}

		// BootForm's registration checks getErrorCode() == -1 (no answer) against server refusals.
		[Fact]
		public void Http_Failures_KeepErrorCodeAndUrl_UntilNextCall()
		{
			// Port 0 gets a free port, which is released at once, so nothing is listening when
			// connect tries it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string noAnswer = "http://127.0.0.1:" + closedPort + "/cgi/regist.php?ver=1&cm=-1&r=0";
			Assert.ThrowsAny<IOException>(() => Http.connect(noAnswer, null, true));
			// -1 is the no-answer code, kept apart from the HTTP status codes below.
			Assert.Equal(-1, Http.getErrorCode());
			Assert.Equal(noAnswer, Http.getErrorUrl());

			StubServer.StubServer server = new StubServer.StubServer();
			server.Start(0);
			try
			{
				string regist = "http://127.0.0.1:" + server.Port + "/cgi/regist.php?ver=1&cm=-1&r=0";
				// The stub refuses regist with 403, so connect throws and keeps that status, the
				// URL and a text that names the status.
				Assert.ThrowsAny<IOException>(() => Http.connect(regist, null, true));
				Assert.Equal(403, Http.getErrorCode());
				Assert.Equal(regist, Http.getErrorUrl());
				Assert.Contains("403", Http.getErrorText());

				string save = "http://127.0.0.1:" + server.Port + "/cgi/save.php?file=info&index=0&date=(2024.01.02_03.04.05)";
				// A call that succeeds clears the error state: the code goes back to 0 and the URL
				// to null.
				Assert.Equal("OK", Encoding.UTF8.GetString(Http.connect(save, new byte[] { 1 }, true)));
				Assert.Equal(0, Http.getErrorCode());
				Assert.Null(Http.getErrorUrl());
			}
			finally
			{
				// The stub stops here even when an assertion above has failed.
				server.Stop();
			}
		}
	}
}
