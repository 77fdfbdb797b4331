/*
 * Reads an in-memory archive of named entries and serves each entry's bytes by name. Both
 * constructors feed _load, which reads a header, a name table, offset and size tables, one flag
 * byte per entry and then a single data block kept in data_. getInputStream, getSize, exist and
 * getData all look entries up through _search, which normalizes the requested name and matches
 * candidate names against the name table. close drops every table, after which _search returns -1
 * for any name.
 */
using System;
using mySystem.common;
using mySystem.io;

namespace mySystem.util
{
    public class JarInflater
    {
        /// <summary>
        /// Parallel tables indexed by entry number: the name, the offset of the entry's record in
        /// data_, the declared size and the flag byte.
        /// </summary>
        private string[] filename_;
        private int[] fileofs_;
        private int[] filesize_;
        private byte[] flag_;
        private byte[] data_;

        private String directory_;

        /// <summary>
        /// The stream over data is closed even when _load throws; a failure while closing is only
        /// logged.
        /// </summary>
        public JarInflater(byte[] data)
        {
            ByteArrayInputStream bis = null;
            try
            {
                bis = new ByteArrayInputStream(data);
                _load(bis);
            }
            finally
            {
                if (bis != null)
                {
                    try
                    {
                        bis.close();
                    }
                    catch (Exception ex)
                    {
                        Log.println(ex);
                    }
                    bis = null;
                }
            }
        }

        /// <summary>
        /// The caller keeps ownership of input: it is read here but not closed.
        /// </summary>
        public JarInflater(InputStream input)
        {
            _load(input);
        }

        private static readonly byte FLAG_DEFLATE = 1;

        /// <summary>
        /// Fields are read in a fixed order: three header ints (the second is the byte length of
        /// the data block, the third the entry count), then length-prefixed UTF-8 names, offsets,
        /// sizes, flags and the data block. Each read must complete, since StreamUtil.read throws
        /// when the stream ends early.
        /// </summary>
        protected void _load(InputStream input)
        {
            int jarSize = StreamUtil.readInt(input);
            int datasize = StreamUtil.readInt(input);
            int entries = StreamUtil.readInt(input);
            filename_ = new string[entries];
            fileofs_ = new int[entries];
            filesize_ = new int[entries];
            flag_ = new byte[entries];
            for (int i = 0; i < entries; i++)
            {
                int strlen = StreamUtil.readInt(input);
                byte[] buffer = StreamUtil.read(input, strlen);
                filename_[i] = System.Text.Encoding.UTF8.GetString(buffer);
            }
            for (int i = 0; i < entries; i++)
            {
                fileofs_[i] = StreamUtil.readInt(input);
            }
            for (int i = 0; i < entries; i++)
            {
                filesize_[i] = StreamUtil.readInt(input);
            }
            // One flag byte per entry, read as a block that replaces the array allocated above.
            flag_ = StreamUtil.read(input, flag_.Length);
            data_ = StreamUtil.read(input, datasize);
        }

        // 使用したら必ずcloseすること
        public void close()
        {
            data_ = null;
            flag_ = null;
            filesize_ = null;
            fileofs_ = null;
            filename_ = null;
            directory_ = null;
        }

        // 使用したら必ずcloseすること
        public InputStream getInputStream(string name)
        {
            int index = _search(name);
            if (index == -1)
            {
                return null;
            }
            DataInputStream dis = null;
            try
            {
                // Each entry record in data_ starts with its own 4-byte big-endian length. For
                // bytes 00 00 01 00 the length is 256, so bytes offset+4 through offset+259 are
                // copied.
                int skip = ((data_[fileofs_[index] + 0] & 0xff) << 24) |
                ((data_[fileofs_[index] + 1] & 0xff) << 16) |
                ((data_[fileofs_[index] + 2] & 0xff) << 8) |
                ((data_[fileofs_[index] + 3] & 0xff) << 0);
                byte[] data = new byte[skip];
                Array.Copy(data_, fileofs_[index] + 4, data, 0, skip);
                // An entry with the deflate bit set and a positive size is refused with an
                // exception. Otherwise the copied bytes are returned as they are, so the stream
                // does not share data_.
                if (0 != (flag_[index] & FLAG_DEFLATE) && 0 < filesize_[index])
                {
                    throw new Exception("JarInflater.getInputStream() 圧縮には対応していません");
                }
                else
                {
                    return new ByteArrayInputStream(data);
                }
            }
            finally
            {
                if (dis != null)
                {
                    try
                    {
                        dis.close();
                    }
                    catch (Exception ioe)
                    {
                        // ignore
                    }
                }
                dis = null;
            }
        }

        /// <summary>
        /// Returns the size from the table, not the length prefix in data_, or -1 when the name is
        /// not found.
        /// </summary>
        public long getSize(string name)
        {
            int index = _search(name);
            if (index == -1)
            {
                return -1;
            }
            return filesize_[index];
        }

        public bool exist(string name)
        {
            return _search(name) != -1;
        }

        /// <summary>
        /// Returns null when the name is not found, logging the miss if Config.PRINT is set.
        /// Otherwise it copies the entry stream through a 1024-byte buffer and closes the stream,
        /// ignoring close failures.
        /// </summary>
        public byte[] getData(string name)
        {
            int size = (int)getSize(name);
            if (size == -1)
            {
                if (Config.PRINT)
                {
                    Log.println("JarInflater.getData: [" + name + "]が見つかりません");
                }
                return null;
            }
            InputStream resource = getInputStream(name);
            if (resource == null)
            {
                return null;
            }
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            byte[] data = null;
            byte[] buffer = new byte[1024];
            try
            {
                int len;
                while ((len = resource.read(buffer)) > 0)
                {
                    bos.write(buffer, 0, len);
                }
                data = bos.toByteArray();
            }
            finally
            {
                if (bos != null)
                {
                    try
                    {
                        bos.close();
                    }
                    catch (Exception ex)
                    {
                        // ignore
                    }
                }
                bos = null;
                if (resource != null)
                {
                    try
                    {
                        resource.close();
                    }
                    catch (Exception ex)
                    {
                        // ignore
                    }
                }
                resource = null;
            }
            return data;
        }

        public String getDirectory()
        {
            return directory_;
        }

        /// <summary>
        /// Returns -1 for a null name or after close. The trimmed name goes through
        /// Config.convertExtension and AssetReader.getAccessFilesList, and the candidates are tried
        /// in list order. The first candidate that equals any table name wins, so candidate order
        /// outranks table order.
        /// </summary>
        private int _search(string name)
        {
            if (name == null || filename_ == null)
            {
                return -1;
            }
            name = Config.convertExtension(name.Trim());
            string[] filenames = AssetReader.getAccessFilesList(name);
            for (int j = 0; j < filenames.Length; j++)
            {
                for (int i = 0; i < filename_.Length; i++)
                {
                    if (filenames[j].Equals(filename_[i]))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
