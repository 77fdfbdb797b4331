/*
 * Keeps five typed arrays (nested properties, ints, longs, strings and byte arrays) and converts
 * them to and from a binary form. toByteArray writes a section count and then, for each type
 * index, the index, the element count and the elements. load reads the same layout and passes each
 * section to read. Nested properties are stored as length-prefixed blobs of their own serialized
 * form, so the structure can nest to any depth. The copying constructors and setData copy the
 * arrays, deep for byte arrays and recursively for nested properties.
 */
using mySystem.common;
using mySystem.io;
using System.Text;

namespace mySystem.util
{
	public class Property
	{
		/// <summary>
		/// Type codes double as section indices, and toByteArray writes sections 0 to 4 in that
		/// order.
		/// </summary>
		public static readonly int TYPE_PRO = 0;

		public Property[] pros;

		public int[] ints;

		public long[] lngs;

		public string[] strs;

		public byte[][] bins;

		public static readonly int TYPE_INT = 1;

		public static readonly int TYPE_LNG = 2;

		public static readonly int TYPE_STR = 3;

		public static readonly int TYPE_BIN = 4;

		/// <summary>
		/// getTypeNum uses this value as the number of sections.
		/// </summary>
		private static readonly int TYPE_END = 5;

		public Property()
		{
		}

		public Property(Property[] pros, int[] ints, long[] lngs, string[] strs, byte[][] bins)
		{
			setData(ints);
			setData(lngs);
			setData(strs);
			setData(bins);
			setData(pros);
		}

		/// <summary>
		/// A null source leaves every array null.
		/// </summary>
		public Property(Property property)
		{
			if (property == null)
			{
				return;
			}
			setData(property.ints);
			setData(property.lngs);
			setData(property.strs);
			setData(property.bins);
			setData(property.pros);
		}

		/// <summary>
		/// A null argument clears the array. Otherwise a new array is filled with the same
		/// elements, so later changes to the source do not show here.
		/// </summary>
		public void setData(int[] data)
		{
			ints = null;
			if (data == null)
			{
				return;
			}
			ints = new int[data.Length];
			System.Array.Copy(data, 0, ints, 0, ints.Length);
		}

		public void setData(long[] data)
		{
			lngs = null;
			if (data == null)
			{
				return;
			}
			lngs = new long[data.Length];
			System.Array.Copy(data, 0, lngs, 0, lngs.Length);
		}

		public void setData(string[] data)
		{
			strs = null;
			if (data == null)
			{
				return;
			}
			strs = new string[data.Length];
			System.Array.Copy(data, 0, strs, 0, strs.Length);
		}

		/// <summary>
		/// Each inner byte array is copied too.
		/// </summary>
		public void setData(byte[][] data)
		{
			bins = null;
			if (data == null)
			{
				return;
			}
			bins = new byte[data.Length][];
			for (int i = 0; i < bins.Length; i++)
			{
				bins[i] = new byte[data[i].Length];
				System.Array.Copy(data[i], 0, bins[i], 0, bins[i].Length);
			}
		}

		/// <summary>
		/// Each element is copied through the Property(Property) constructor, so nested levels are
		/// copied recursively.
		/// </summary>
		public void setData(Property[] data)
		{
			pros = null;
			if (data == null)
			{
				return;
			}
			pros = new Property[data.Length];
			for (int i = 0; i < pros.Length; i++)
			{
				pros[i] = new Property(data[i]);
			}
		}

		public void load(byte[] data)
		{
			ByteArrayInputStream byteArrayInputStream = null;
			try
			{
				byteArrayInputStream = new ByteArrayInputStream(data);
				load(byteArrayInputStream);
			}
			finally
			{
				if (byteArrayInputStream != null)
				{
					byteArrayInputStream.close();
				}
				byteArrayInputStream = null;
			}
		}

		/// <summary>
		/// Reads the section count, then each section's type code and element count. Sections may
		/// arrive in any order, because read branches on the type code.
		/// </summary>
		public void load(InputStream input)
		{
			int num = StreamUtil.readInt(input);
			for (int i = 0; i < num; i++)
			{
				int type = StreamUtil.readInt(input);
				int size = StreamUtil.readInt(input);
				byte[] ids = null;
				read(input, type, size, ids);
			}
		}

		public byte[] toByteArray()
		{
			ByteArrayOutputStream byteArrayOutputStream = null;
			try
			{
				byteArrayOutputStream = new ByteArrayOutputStream();
				toByteArray(byteArrayOutputStream);
				return byteArrayOutputStream.toByteArray();
			}
			finally
			{
				if (byteArrayOutputStream != null)
				{
					byteArrayOutputStream.close();
				}
				byteArrayOutputStream = null;
			}
		}

		public void toByteArray(OutputStream os)
		{
			int typeNum = getTypeNum();
			StreamUtil.writeInt(os, typeNum);
			for (int i = 0; i < typeNum; i++)
			{
				StreamUtil.writeInt(os, i);
				StreamUtil.writeInt(os, size(i));
				write(os, i);
			}
		}

		/// <summary>
		/// When the target array already exists, for example after copying from another Property,
		/// its length is kept. Elements past its end are still read from the stream but dropped,
		/// and elements the stream lacks keep their old values. A stream section of 3 ints read
		/// into an existing int[2] reads all 3 and stores the first 2.
		/// </summary>
		protected void read(InputStream input, int type, int size, byte[] ids)
		{
			if (type == TYPE_PRO)
			{
				if (pros == null)
				{
					pros = new Property[size];
				}
				for (int i = 0; i < size; i++)
				{
					// Each nested entry starts as a copy of the existing element at that index, if
					// there is one. The blob loaded on top then replaces the sections it carries.
					Property property = new Property(i < pros.Length ? pros[i] : null);
					property.load(StreamUtil.read(input, true));
					if (0 <= i && i < pros.Length)
					{
						pros[i] = property;
					}
				}
			}
			else if (type == TYPE_INT)
			{
				if (ints == null)
				{
					ints = new int[size];
				}
				for (int j = 0; j < size; j++)
				{
					int num = StreamUtil.readInt(input);
					if (0 <= j && j < ints.Length)
					{
						ints[j] = num;
					}
				}
			}
			else if (type == TYPE_LNG)
			{
				if (lngs == null)
				{
					lngs = new long[size];
				}
				for (int k = 0; k < size; k++)
				{
					long num2 = StreamUtil.readLong(input);
					if (0 <= k && k < lngs.Length)
					{
						lngs[k] = num2;
					}
				}
			}
			else if (type == TYPE_STR)
			{
				if (strs == null)
				{
					strs = new string[size];
				}
				for (int l = 0; l < size; l++)
				{
					byte[] bytes = StreamUtil.read(input, true);
					if (0 <= l && l < strs.Length)
					{
						// Strings are length-prefixed UTF-8 bytes.
						strs[l] = StringUtil.getString(bytes);
					}
				}
			}
			else if (type == TYPE_BIN)
			{
				if (bins == null)
				{
					bins = new byte[size][];
				}
				for (int m = 0; m < size; m++)
				{
					byte[] array = StreamUtil.read(input, true);
					if (0 <= m && m < bins.Length)
					{
						bins[m] = array;
					}
				}
			}
		}
		
		/// <summary>
		/// A null array writes no elements. size reports 0 for it, so the count written just before
		/// still matches.
		/// </summary>
		protected void write(OutputStream os, int type)
		{
			if (type == TYPE_PRO)
			{
				if (pros == null)
				{
					return;
				}
				for (int i = 0; i < pros.Length; i++)
				{
					StreamUtil.write(os, pros[i].toByteArray(), true);
				}
			}
			else if (type == TYPE_INT)
			{
				if (ints == null)
				{
					return;
				}
				for (int j = 0; j < ints.Length; j++)
				{
					StreamUtil.writeInt(os, ints[j]);
				}
			}
			else if (type == TYPE_LNG)
			{
				if (lngs == null)
				{
					return;
				}
				for (int k = 0; k < lngs.Length; k++)
				{
					StreamUtil.writeLong(os, lngs[k]);
				}
			}
			else if (type == TYPE_STR)
			{
				if (strs == null)
				{
					return;
				}
				for (int l = 0; l < strs.Length; l++)
				{
					StreamUtil.write(os, Encoding.UTF8.GetBytes(strs[l]), true);
				}
			}
			else if (type == TYPE_BIN)
			{
				if (bins == null)
				{
					return;
				}
				for (int m = 0; m < bins.Length; m++)
				{
					StreamUtil.write(os, bins[m], true);
				}
			}
		}

		/// <summary>
		/// Returns the element count for a type, or 0 when that array is null or the code is not
		/// one of the five types.
		/// </summary>
		public int size(int type)
		{
			if (type == TYPE_PRO && pros != null)
			{
				return pros.Length;
			}
			if (type == TYPE_INT && ints != null)
			{
				return ints.Length;
			}
			if (type == TYPE_LNG && lngs != null)
			{
				return lngs.Length;
			}
			if (type == TYPE_STR && strs != null)
			{
				return strs.Length;
			}
			if (type == TYPE_BIN && bins != null)
			{
				return bins.Length;
			}
			return 0;
		}
		
		public int getTypeNum()
		{
			return TYPE_END;
		}
		
		public string getTypeTag(int type)
		{
			if (type == TYPE_PRO)
			{
				return "pro";
			}
			if (type == TYPE_INT)
			{
				return "int";
			}
			if (type == TYPE_LNG)
			{
				return "lng";
			}
			if (type == TYPE_STR)
			{
				return "str";
			}
			if (type == TYPE_BIN)
			{
				return "bin";
			}
			return null;
		}
		
		/// <summary>
		/// Each byte array is replaced by an empty one, so bins keeps its count and still
		/// serializes that many zero-length entries.
		/// </summary>
		public void disposeBin()
		{
			if (bins != null)
			{
				for (int i = 0; i < bins.Length; i++)
				{
					bins[i] = new byte[0];
				}
			}
		}
	}
}
