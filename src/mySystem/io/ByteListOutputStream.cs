/*
 * An output stream that grows by adding 256-byte chunks instead of copying earlier bytes. clst_ is
 * the chunk being filled, cidx_ the next position in it, and count_ the total written. The write
 * methods move to a new chunk only once the current one is full.
 */
using System;

namespace mySystem.io
{
public class ByteListOutputStream : OutputStream
{
	protected byte[][] list_;
	protected int count_;
	protected int clst_, cidx_;
	protected static readonly int BUFFER_SIZE = 256; // 2^8
	
	public ByteListOutputStream()
	{
		_init( 1);
	}

	public ByteListOutputStream( int size)
	{
		// Ceiling division: 600 bytes gives 3 chunks; zero or negative sizes still get one.
		int listNum = (size + BUFFER_SIZE - 1) / BUFFER_SIZE;
		if ( listNum < 1) listNum = 1;
		_init( listNum);
	}
	
	protected void _init( int listNum)
	{
		list_ = new byte[ listNum][];
		for ( var i = 0; i < list_.Length; i++)
		{
			list_[ i] = new byte[ BUFFER_SIZE];
		}
		count_ = 0;
		clst_ = cidx_ = 0;
	}
	
	public override void close()
	{
		for ( var i = list_.Length - 1; i >= 1; i--)
		{
			list_[ i] = null;
		}
		list_ = null;
		count_ = 0;
		clst_ = cidx_ = 0;
	}

	public void reset()
	{
		for ( var i = list_.Length - 1; i >= 1; i--)
		{
			list_[ i] = null;
		}
		// Keeps the first chunk for reuse and drops the rest.
		list_ = new byte[][]{ list_[ 0]};
		count_ = 0;
		clst_ = cidx_ = 0;
	}

	public int size()
	{
		return count_;
	}

	public byte[] toByteArray()
	{
		byte[] ret = new byte[count_];
		// Copies whole chunks in order, trimming the last to count_.
		for (int i = 0, j = 0; j < list_.Length && i < ret.Length; j++)
		{
			byte[] b = list_[j];
			int len = ret.Length - i;
			if (len > b.Length)
				len = b.Length;
			Array.Copy( b, 0, ret, i, len);
			i += len;
		}
		return ret;
	}
	
	public byte[] toByteArray( int index, int length)
	{
		return toByteArray( index, length, null);
	}

	public byte[] toByteArray( int index, int length, byte[] dst)
	{
		if ( dst == null) dst = new byte[ length];
		// Chunk and offset of index: 300 is chunk 1, offset 44. After the first chunk, j goes back
		// to 0 so later chunks are read from their start.
		int i = index / BUFFER_SIZE;
		int j = index % BUFFER_SIZE;
		for (int ri = 0, k = i; k < list_.Length && ri < length; k++)
		{
			byte[] b = list_[k];
			int len = length - ri;
			if (len > b.Length - j)
				len = b.Length - j;
			Array.Copy( b, j, dst, ri, len);
			ri += len;
			j = 0;
		}
		return dst;
	}
	
	public override void write( byte[] b, int off, int len)
	{
		int p = off;
		while ( len > 0)
		{
			// A chunk that filled on the last write is left only when more bytes arrive, so
			// filling the final chunk exactly adds none.
			if ( cidx_ >= BUFFER_SIZE)
			{
				clst_++;
				cidx_ = 0;
				if ( clst_ >= list_.Length)
				{
					_expand();
				}
			}
			int plen = BUFFER_SIZE - cidx_;
			if ( plen > len)
			{
				plen = len;
			} 
			Array.Copy( b, p, list_[ clst_], cidx_, plen);
			cidx_ += plen;
			count_ += plen;
			len -= plen;
			p += plen;
		}
	}
	
	public override void write( byte[] b)
	{
		write( b, 0, b.Length);
	} 
	
	public override void write( int b)
	{
		if ( cidx_ >= BUFFER_SIZE)
		{
			clst_++;
			cidx_ = 0;
			if ( clst_ >= list_.Length)
			{
				_expand();
			}
		}
		list_[ clst_][ cidx_] = (byte)(b & 0xff);
		cidx_++;
		count_++;
	}

	public void flush()
	{
		
	}
	
	protected void _expand()
	{
		// Grows by a single chunk; only the array of chunk references is copied.
		byte[][] newlist = new byte[ list_.Length + 1][];
		Array.Copy( list_, 0, newlist, 0, list_.Length);
		newlist[ newlist.Length - 1] = new byte[ BUFFER_SIZE];
		list_ = newlist;
	}
}
}
