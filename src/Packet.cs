/*
 * Provides fixed-capacity byte and container types for a little-endian binary message format.
 * Buffer is a byte array with a size cursor. PacketWriter appends values and fixed-width strings
 * through a Buffer. PacketReader walks a byte array with a read offset and decodes the same
 * layouts the writer produces. The typed Add and Read methods check for room first; when it is
 * lacking they return false, 0 or an empty value rather than growing or throwing, and nothing is
 * partly written. Pool<T> and Queue<T> are preallocated containers, and Packet pairs a Buffer with
 * the state one web request needs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;

/// <summary>
/// Owns one byte array of fixed capacity. m_iSize is both the count of valid bytes and the position
/// where the next Add writes, so Reset or SetSize(0) rewinds without clearing the old bytes.
/// </summary>
public class Buffer
{
    /// <summary>
    /// The whole capacity is allocated up front and never grows; iMaxSize is the hard limit for
    /// every Add and CopyFrom.
    /// </summary>
    public  Buffer(int iMaxSize)
    {
        m_pArray = new byte[iMaxSize];
        m_iMaxSize = iMaxSize;
        m_iSize = 0;
    }
    
    /// <summary>
    /// Drops the array. After this GetData returns null and the Add and Copy methods have no array
    /// to write to.
    /// </summary>
    public  void Release()
    {
        m_pArray = null;
    }
    /// <summary>
    /// Returns the backing array itself, not a copy. Its length is the capacity, and only the first
    /// GetSize() bytes are meaningful.
    /// </summary>
    public byte[] GetData()
    {
        return m_pArray;
    }
    public int GetMaxSize()
    {
        return m_iMaxSize;
    }
    public int GetSize()
    {
        return m_iSize;
    }
    /// <summary>
    /// Sets the valid length directly with no range check; PacketWriter.Reset uses it with 0 to
    /// rewind.
    /// </summary>
    public void SetSize(int iSize)
    {
        m_iSize = iSize;
    }

    public bool AddByte(byte bData)
    {
        // Fails when the array is full, leaving the size unchanged.
        if (m_iSize >= m_iMaxSize)
        {
            return false;
        }

        m_pArray[m_iSize++] = bData;
        return true;
    }
    public bool AddShort(short sData)
    {
        // Needs two free bytes. With capacity 8 and size 6 it writes at 6 and 7; at size 7 the
        // test 7+1 >= 8 rejects the call.
        if ((m_iSize + 1) >= m_iMaxSize)
        {
            return false;
        }

        // Low byte first (little-endian): 0x1234 is stored as 0x34, 0x12.
        m_pArray[m_iSize++] = (byte)((sData >> 0) & 0xff);
        m_pArray[m_iSize++] = (byte)((sData >> 8) & 0xff);
        return true;
    }

    public bool AddInt(int iData)
    {
        // Needs four free bytes, checked before any byte is written, so a rejected call leaves the
        // buffer untouched.
        if ((m_iSize + 3) >= m_iMaxSize)
        {
            return false;
        }

        // Little-endian, the order PacketReader.ReadInt expects: 0x01020304 becomes 04 03 02 01.
        m_pArray[m_iSize++] = (byte)((iData >> 0) & 0xff);
        m_pArray[m_iSize++] = (byte)((iData >> 8) & 0xff);
        m_pArray[m_iSize++] = (byte)((iData >> 16) & 0xff);
        m_pArray[m_iSize++] = (byte)((iData >> 24) & 0xff);
        return true;
    }

    public bool AddUInt(uint uiData)
    {
        if ((m_iSize + 3) >= m_iMaxSize)
        {
            return false;
        }

        m_pArray[m_iSize++] = (byte)((uiData >> 0) & 0xff);
        m_pArray[m_iSize++] = (byte)((uiData >> 8) & 0xff);
        m_pArray[m_iSize++] = (byte)((uiData >> 16) & 0xff);
        m_pArray[m_iSize++] = (byte)((uiData >> 24) & 0xff);
        return true;
    }

    public bool AddFloat(float fData)
    {
        if ((m_iSize + 3) >= m_iMaxSize)
        {
            return false;
        }

        // Unlike the shift-based methods, the byte order here is whatever BitConverter uses on the
        // running platform; PacketReader.ReadFloat decodes with BitConverter as well.
        byte[] tBuff = System.BitConverter.GetBytes(fData);
        m_pArray[m_iSize++] = tBuff[0];
        m_pArray[m_iSize++] = tBuff[1];
        m_pArray[m_iSize++] = tBuff[2];
        m_pArray[m_iSize++] = tBuff[3];
        return true;
    }

    public bool AddLong(long lData)
    {
        if ((m_iSize + 7) >= m_iMaxSize)
        {
            return false;
        }

        // Eight bytes, least significant first, mirroring PacketReader.ReadLong.
        m_pArray[m_iSize++] = (byte)((lData >> 0) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 8) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 16) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 24) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 32) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 40) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 48) & 0xff);
        m_pArray[m_iSize++] = (byte)((lData >> 56) & 0xff);
        return true;
    }

    public bool AddBytes(byte[] pData, int iSize)
    {
        // A count of zero or less returns false and adds nothing.
        if (iSize <= 0)
        {
            return false;
        }

        // All or nothing: if the bytes don't all fit, none are copied. pData must hold at least
        // iSize bytes.
        if ((m_iSize + iSize) > m_iMaxSize)
        {
            return false;
        }

        for (int i = 0; i < iSize; ++i)
        {
            m_pArray[m_iSize++] = pData[i];
        }

        return true;
    }

    public bool AddBytes(byte[] pData, int iOffset, int iSize)
    {
        if (iSize <= 0)
        {
            return false;
        }

        if ((m_iSize + iSize) > m_iMaxSize)
        {
            return false;
        }

        // Same rules as the two-argument overload, but reading pData from iOffset onward, so
        // pData[iOffset] through pData[iOffset + iSize - 1] must exist.
        for (int i = 0; i < iSize; ++i)
        {
            m_pArray[m_iSize++] = pData[iOffset + i];
        }

        return true;
    }

    /// <summary>
    /// Appends as much of pIn's valid bytes as fits and returns how many were copied. Example:
    /// capacity 100, size 90, pIn holding 20 bytes, so the first 10 are copied and 10 is returned.
    /// A null pIn, or a full buffer, returns 0.
    /// </summary>
    public int Add(Buffer pIn)
    {
        int iRet = 0;
        if (null == pIn)
        {
            return iRet;
        }

        if ((m_iMaxSize - m_iSize) >= pIn.GetSize())
        {
            iRet = pIn.GetSize();
            AddBytes(pIn.GetData(), iRet);
        }
        else
        {
            // 담을수 있는 최대사이즈
            iRet = m_iMaxSize - m_iSize;
            AddBytes(pIn.GetData(), iRet);
        }

        return iRet;
    }

    /// <summary>
    /// Like Add(Buffer), but starts at iOffset in pIn. Example: pIn holds 20 bytes and iOffset is
    /// 5, so 15 remain; with 10 bytes of room only 10 are copied and 10 is returned. An offset
    /// outside pIn's valid bytes returns 0.
    /// </summary>
    public int Add(Buffer pIn, int iOffset)
    {
        if (null == pIn)
        {
            return 0;
        }

        if (iOffset < 0 || iOffset >= pIn.GetSize())
        {
            return 0;
        }

        int iRet = 0;
        if ((m_iMaxSize - m_iSize) >= (pIn.GetSize() - iOffset))
        {
            iRet = (pIn.GetSize() - iOffset);//오프셋에서 끝까지의  byte 수.
            AddBytes(pIn.GetData(), iOffset, iRet);
        }
        else
        {
            // 담을수 있는 최대사이즈
            iRet = m_iMaxSize - m_iSize;
            AddBytes(pIn.GetData(), iOffset, iRet);
        }

        return iRet;
    }

    /// <summary>
    /// Replaces the contents rather than appending: it copies iSize bytes to the start of the array
    /// and sets the size to iSize. A count of zero or less, or one above capacity, returns false
    /// and leaves the buffer as it was.
    /// </summary>
    public bool CopyFrom(byte[] pData, int iSize)
    {
        if (iSize <= 0 || iSize > m_iMaxSize)
        {
            return false;
        }

        for (int i = 0; i < iSize; i++)
        {
            m_pArray[i] = pData[i];
        }

        m_iSize = iSize;
        return true;
    }

    /// <summary>
    /// Same as CopyFrom(pData, iSize), but takes the bytes from pData[iOffset] onward; the result
    /// still starts at index 0 of this buffer.
    /// </summary>
    public bool CopyFrom(byte[] pData, int iOffset, int iSize)
    {
        if (iSize <= 0 || iSize > m_iMaxSize)
        {
            return false;
        }

        int index = iOffset;
        for (int i = 0; i < iSize; i++)
        {
            m_pArray[i] = pData[index++];
        }

        m_iSize = iSize;
        return true;
    }

    /// <summary>
    /// Copies from the start of the valid bytes into pData and returns the count, which is the
    /// smaller of iSize and GetSize(). Example: with 10 valid bytes, iSize 4 copies 4 and iSize 20
    /// copies 10. pData must be large enough for that count.
    /// </summary>
    public int CopyTo(byte[] pData, int iSize)
    {
        if (iSize < 0)
        {
            return 0;
        }

        int iRet = 0;
        if (m_iSize >= iSize)
        {
            for (int i = 0; i < iSize; ++i)
            {
                pData[i] = m_pArray[i];
            }

            iRet = iSize;
        }
        else
        {
            for (int i = 0; i < m_iSize; ++i)
            {
                pData[i] = m_pArray[i];
            }

            iRet = m_iSize;
        }

        return iRet;
    }

    /// <summary>
    /// Rewinds the size only; the old bytes stay in the array until later adds overwrite them.
    /// </summary>
    public void Reset()
    {
        m_iSize = 0;
    }

    private byte[] m_pArray = null;
    private int m_iMaxSize = 0;
    private int m_iSize = 0;
}


/// <summary>
/// Reads values from a byte array in the same little-endian layout Buffer writes, moving m_iOffset
/// forward by each value's width. A read that would pass m_iSize logs, returns 0 or an empty value,
/// and leaves the offset where it was.
/// </summary>
public class PacketReader
{
	public PacketReader(){}
	public void Release()
	{
		m_pData = null;
	}
	/// <summary>
	/// Clears the data reference and counters; SetPacketData must be called before reading again.
	/// </summary>
	public void Reset()
	{
		m_iOffset = 0;
		m_pData = null;
		m_iSize = 0;
	}
	/// <summary>
	/// Keeps a reference to pData rather than copying it, so the array must not change while it is
	/// being read. iSize may be smaller than the array, and reads stop at iSize. A size of zero or
	/// less is logged and ignored, leaving the previous data and offset in place.
	/// </summary>
	public void SetPacketData(byte[] pData, int iSize )
	{
		if( iSize <= 0 )
		{
            Debug.Log("PacketReader::SetPacketData - error - if(iSize <= 0)");
			return;
		}

		m_pData		= pData;
		m_iSize		= iSize;
		m_iOffset	= 0;
	}

	// 주의 : 리턴 값이 최상위 비트가 셋 된 상태면 문제가 될 수 있다.
	public byte ReadByte()
	{
		if(m_iOffset >= m_iSize)
		{
            Debug.Log("PacketReader::ReadByte - error - if(m_iOffset>= m_iSize)");
			return 0;
		}

		byte bTemp = (byte)(m_pData[m_iOffset]&0xff);
		++m_iOffset;
		return bTemp;
	}

	// 주의 : 리턴 값이 최상위 비트가 셋 된 상태면 문제가 될 수 있다.
	public short ReadShort()
	{
		// Needs two unread bytes. With size 4 and offset 2 the test 3 >= 4 fails and the read goes
		// ahead; at offset 3 the test passes and the read is refused.
		if( (m_iOffset+1) >= m_iSize)
		{
            Debug.Log("PacketReader::ReadShort - error - if(m_iOffset + 1 >= m_iSize)");
			return 0;
		}

		// Rebuilds the value low byte first: bytes 0x34, 0x12 give 0x1234. A high byte of 0x80 or
		// more yields a negative short.
		short sTemp = (short)((m_pData[m_iOffset]&0xff));
		sTemp		|= (short)((m_pData[m_iOffset+1]&0xff)<<8);
		m_iOffset	+= 2;
		return sTemp;
	}

	// 주의 : 리턴 값이 최상위 비트가 셋 된 상태면 문제가 될 수 있다.
	public int ReadInt()
	{
		if( (m_iOffset+3) >= m_iSize)
		{
            Debug.Log("PacketReader::ReadInt - error - if(m_iOffset + 3 >= m_iSize)");
			return 0;
		}
		// Assembled little-endian, the inverse of Buffer.AddInt.
		int iTemp = (m_pData[m_iOffset]&0xff);
		iTemp |= ((m_pData[m_iOffset+1]&0xff)<<8);
		iTemp |= ((m_pData[m_iOffset+2]&0xff)<<16);
		iTemp |= ((m_pData[m_iOffset+3]&0xff)<<24);
		m_iOffset	+= 4;
		return iTemp;
	}

    /// <summary>
    /// Same bytes and checks as ReadInt, with the result reinterpreted as unsigned: bytes FF FF FF
    /// FF give 4294967295 instead of -1.
    /// </summary>
    public uint ReadUInt()
    {
        if ((m_iOffset + 3) >= m_iSize)
        {
            Debug.Log("PacketReader::ReadInt - error - if(m_iOffset + 3 >= m_iSize)");
            return 0;
        }
        int iTemp = (m_pData[m_iOffset] & 0xff);
        iTemp |= ((m_pData[m_iOffset + 1] & 0xff) << 8);
        iTemp |= ((m_pData[m_iOffset + 2] & 0xff) << 16);
        iTemp |= ((m_pData[m_iOffset + 3] & 0xff) << 24);
        m_iOffset += 4;
        return (uint)iTemp;
    }

    public float ReadFloat()
    {
        if ((m_iOffset + 3) >= m_iSize)
        {
            Debug.Log("PacketReader::ReadFloat - error - if(m_iOffset + 3 >= m_iSize)");
            return 0.0f;
        }

        // The four bytes go through BitConverter, so they are decoded in the platform's byte
        // order, which matches Buffer.AddFloat on the same platform.
        byte[] pBuff = new byte[4];
        pBuff[0] = m_pData[m_iOffset];
        pBuff[1] = m_pData[m_iOffset + 1];
        pBuff[2] = m_pData[m_iOffset + 2];
        pBuff[3] = m_pData[m_iOffset + 3];

        float fRet = System.BitConverter.ToSingle(pBuff, 0);
        m_iOffset += 4;
        return fRet;
    }

	// 주의 : 리턴 값이 최상위 비트가 셋 된 상태면 문제가 될 수 있다.
	public long ReadLong()
	{
		if( (m_iOffset+7) >= m_iSize)
		{
            Debug.Log("PacketReader::ReadInt - error - if(m_iOffset + 7 >= m_iSize)");
			return 0;
		}
		// Each byte is widened to long before shifting. Shifting an int by 32 or more would wrap
		// the shift count and lose the upper bytes.
		long iTemp;
		iTemp =  (long)(m_pData[m_iOffset]&0xff);
		iTemp |= ((long)(m_pData[m_iOffset+1]&0xff))<<8;
		iTemp |= ((long)(m_pData[m_iOffset+2]&0xff))<<16;
		iTemp |= ((long)(m_pData[m_iOffset+3]&0xff))<<24;
		iTemp |= ((long)(m_pData[m_iOffset+4]&0xff))<<32;
		iTemp |= ((long)(m_pData[m_iOffset+5]&0xff))<<40;
		iTemp |= ((long)(m_pData[m_iOffset+6]&0xff))<<48;
		iTemp |= ((long)(m_pData[m_iOffset+7]&0xff))<<56;
		m_iOffset	+= 8;
		return iTemp;
	}



	/// <summary>
	/// Copies iSize bytes into a new array and advances past them. A count of zero or less, or more
	/// than remain, returns an empty array and does not advance.
	/// </summary>
	public byte[] ReadBytes(int iSize)
	{
		if( iSize > (m_iSize - m_iOffset) || iSize <= 0 )
		{
            Debug.Log("PacketReader::ReadBytes - error - if(iSize > m_iSize - m_iOffset || iSize <= 0)");
			return new byte[0];
		}

		byte[] pBuff = new byte[iSize];
		for( int i = 0; i < iSize; ++i )
		{
			pBuff[i] = (byte)m_pData[m_iOffset++];
		}
		return pBuff;
	}

	/// <summary>
	/// Copies into a caller's array and returns the count copied. It returns 0 without reading when
	/// fewer bytes remain than asked for, or when pBuff is null or too small.
	/// </summary>
	public int ReadBytes(byte[] pBuff, int iSize)
	{
		if( iSize > (m_iSize - m_iOffset) || iSize <= 0 )
		{
            Debug.Log("PacketReader::ReadBytes - error - if(iSize > m_iSize - m_iOffset || iSize <= 0)");
			return 0;
		}

		if( null == pBuff || iSize > pBuff.Length )
		{
            Debug.Log("PacketReader::ReadBytes - error - if(iSize > pBuff.Length)");
			return 0;
		}

		int i = 0;
		for( ; i < iSize; ++i )
		{
			pBuff[i] = (byte)m_pData[m_iOffset++];
		}
		return i;
	}

    /// <summary>
    /// Reads iCharCount bytes as ASCII, one byte per character, and advances by that many bytes; a
    /// zero count returns an empty string. Zero padding written by PacketWriter.AddString is not
    /// trimmed and appears as '\0' characters.
    /// </summary>
    public string ReadString(int iCharCount)
    {
        if (iCharCount < 0 || iCharCount > (m_iSize - m_iOffset))
        {
            Debug.Log("PacketReader::ReadString - error - if(iCharCount > m_iSize - m_iOffset || iCharCount < 0)");
            return string.Empty;
        }

        int iOffset = m_iOffset;
        m_iOffset += iCharCount;

        System.Text.Encoding enc = System.Text.Encoding.ASCII;
        return enc.GetString(m_pData, iOffset, iCharCount);
    }

    /// <summary>
    /// Reads UTF-16 little-endian text, two bytes per character. The limit is half the remaining
    /// bytes: with 9 bytes left, at most 4 characters can be read. The offset moves by iCharCount *
    /// 2.
    /// </summary>
    public string ReadUniString(int iCharCount)
    {
        if (iCharCount < 0 || iCharCount > (m_iSize - m_iOffset) / 2)
        {
            Debug.Log("PacketReader::ReadUniString - error - if(iCharCount * 2 > m_iSize - m_iOffset || iCharCount < 0)");
            return string.Empty;
        }

        int iOffset = m_iOffset;
        m_iOffset += iCharCount*2;

        System.Text.Encoding enc = System.Text.Encoding.Unicode;
        return enc.GetString(m_pData, iOffset, iCharCount*2);
    }

    /// <summary>
    /// Unsigned-count variant. The m_iSize &lt; m_iOffset test comes first so the subtraction is
    /// never negative when it is cast to uint.
    /// </summary>
    public string ReadUniString(uint uiCharCount)
    {
        if (m_iSize < m_iOffset || uiCharCount > (uint)((m_iSize - m_iOffset) / 2))
        {
            Debug.Log("PacketReader::ReadUniString - error - if(uiCharCount * 2 > m_iSize - m_iOffset)");
            return string.Empty;
        }

        int iOffset = m_iOffset;
        m_iOffset += ((int)uiCharCount) * 2;

        System.Text.Encoding enc = System.Text.Encoding.Unicode;
        return enc.GetString(m_pData, iOffset, ((int)uiCharCount) * 2);
    }

	public byte[] GetPacketData()
	{
		return m_pData;
	}
	public int GetPacketSize()
	{
		return m_iSize;
	}
	/// <summary>
	/// Returns the read offset, which is the number of bytes consumed so far.
	/// </summary>
	public int GetReadSize()
	{
		return m_iOffset;
	}

	byte[] m_pData = null;
	int m_iSize = 0;
	int m_iOffset=0;
}

//패킷 생성
public class PacketWriter
{
    /// <summary>
    /// Appends values to its own fixed-capacity Buffer. The typed Add methods pass on the Buffer's
    /// true/false result, and GetPacketData and GetPacketSize expose the bytes written so far.
    /// </summary>
    public PacketWriter(int iMaxSize)
    {
        m_pBuffer = new Buffer(iMaxSize);
    }

    /// <summary>
    /// Frees the Buffer; the other methods dereference m_pBuffer, so the writer cannot be reused
    /// after this.
    /// </summary>
    public void Release()
    {
        if(null != m_pBuffer)
        {
            m_pBuffer.Release();
            m_pBuffer = null;
        }
    }

    /// <summary>
    /// Rewinds to empty so the same capacity can build the next packet.
    /// </summary>
    public void Reset()
    {
        m_pBuffer.SetSize(0);
    }

    /// <summary>
    /// Writes a fixed-width field of exactly iMaxSize bytes: the ASCII bytes of pData, cut off at
    /// iMaxSize, then zero bytes to fill. Example: "abc" with iMaxSize 5 writes 61 62 63 00 00. It
    /// returns true in every case.
    /// </summary>
    public bool AddString(string pData, int iMaxSize)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(pData);

        int i = 0;
        for (; i < (int)(bytes.Length); ++i)
        {
            if (i >= iMaxSize)
            {
                break;
            }
            m_pBuffer.AddByte(bytes[i]);
        }

        for (; i < iMaxSize; ++i)
        {
            m_pBuffer.AddByte((byte)0);
        }
        return true;
    }

    /// <summary>
    /// Fixed-width UTF-16 field in which iMaxSize counts characters, so the field is iMaxSize * 2
    /// bytes. Example: "AB" with iMaxSize 3 writes 41 00 42 00 00 00. It returns true in every
    /// case.
    /// </summary>
    public bool AddUniString(string pData, int iMaxSize)
    {
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(pData);

        int i = 0;
        for (; i < (int)(bytes.Length); ++i)
        {
            if (i >= (iMaxSize * 2))
            {
                break;
            }
            m_pBuffer.AddByte(bytes[i]);
        }

        for (; i < (iMaxSize * 2); ++i)
        {
            m_pBuffer.AddByte((byte)0);
        }
        return true;
    }

	public bool AddByte(byte bData)
	{
		return m_pBuffer.AddByte( bData );
	}
	public bool AddShort(short	sData)
	{
		return m_pBuffer.AddShort( sData );
	}
	public bool AddInt(int iData)
	{
		return m_pBuffer.AddInt( iData );
	}
    public bool AddUInt(uint uiData)
    {
        return m_pBuffer.AddUInt(uiData);
    }
    public bool AddFloat(float fData)
    {
        return m_pBuffer.AddFloat(fData);
    }
	public bool AddLong(long lData)
	{
		return m_pBuffer.AddLong( lData );
	}
	public byte[] GetPacketData()
	{
		return m_pBuffer.GetData();
	}
	public int GetPacketSize()
	{
		return m_pBuffer.GetSize();
	}
	
	Buffer	m_pBuffer = null;
}

/// <summary>
/// Keeps every registered object in m_tData and the currently free ones on the m_pStack stack, with
/// m_iTop counting the free ones. The caller creates objects and hands them over through Regist;
/// NewInstance takes one off the stack and DeleteInstance puts one back, so the pool itself never
/// creates objects.
/// </summary>
public class Pool<T>
{
    public Pool(int iMaxSize)
    {
        m_iMaxSize = iMaxSize;
        m_iTop = 0;
        m_tData = new System.Collections.ArrayList();
        m_pStack = new T[iMaxSize];
    }
	
    public void Release()
    {
        m_tData.Clear();
        m_tData = null;
        m_pStack = null;
    }

    /// <summary>
    /// Adds the object both to the registry and to the free stack. It is refused once iMaxSize
    /// objects are registered.
    /// </summary>
    public bool Regist(T e)
    {
        if (m_tData.Count >= m_iMaxSize)
        {
            return false;
        }

        m_tData.Add(e);
        m_pStack[m_iTop] = e;
        ++m_iTop;
        return true;
    }

    /// <summary>
    /// Looks up by registration order, whether the object is free or in use. An index at or past
    /// the count logs and returns default(T).
    /// </summary>
    public T Get( int iIndex )
    {
        if (iIndex >= m_tData.Count)
        {
            Debug.Log("Pool.Get() - error - if(index >= m_tData.Count)");
            return default(T);
        }

        return (T)m_tData[iIndex];
    }

    /// <summary>
    /// Forgets all registered objects and empties the free stack; the stack array keeps its old
    /// references until they are overwritten.
    /// </summary>
    public void Clear()
    {
        m_tData.Clear();
        m_iTop = 0;
    }


    public int GetSize()
    {
        return m_tData.Count;
    }

    public int GetMaxSize()
    {
        return m_iMaxSize;
    }
    
    // +--------------+
    // | 스택처럼 사용 |
    // +--------------+

    public bool IsEmptyStack()
    {
        return (m_iTop <= 0) ? true : false;
    }

    /// <summary>
    /// Pops the most recently freed object, or returns default(T) when none are free.
    /// </summary>
    public T NewInstance()
    {
        if (m_iTop <= 0)
        {
            return default(T);
        }

        --m_iTop;
        return m_pStack[m_iTop];
    }

    /// <summary>
    /// Pushes an object back. The push is skipped when the free stack already holds as many entries
    /// as are registered, so the number of free objects never exceeds the registry.
    /// </summary>
    public void DeleteInstance(T pIn)
    {
        if (m_iTop >= m_tData.Count)
        {
            return;
        }

        m_pStack[m_iTop] = pIn;
        ++m_iTop;
    }

    /// <summary>
    /// Makes every registered object free again, in registration order, whichever ones were checked
    /// out.
    /// </summary>
    public void ReRack()
    {
        for (int i = 0; i < m_tData.Count; i++)
        {
            m_pStack[i] = (T)m_tData[i];
        }

        m_iTop = m_tData.Count;
    }
    
    int m_iMaxSize = 0;
    int m_iTop = 0;
    System.Collections.ArrayList m_tData = null;
    T[] m_pStack = null;
};

/// <summary>
/// Fixed-capacity circular buffer usable from both ends. m_iFrontIndex is the physical slot of the
/// first element and m_iCurSize the count; logical position i lives at m_iFrontIndex + i, wrapped
/// at m_iMaxSize. Nothing grows: a push on a full queue returns false.
/// </summary>
public class Queue<T>
{
    public Queue(int iMaxSize)
    {
        m_iMaxSize = iMaxSize;
        m_pData = new T[iMaxSize];
    }

    /// <summary>
    /// Empties the queue by resetting the indices; stored references remain in the array.
    /// </summary>
    public void Clear()
    {
        m_iFrontIndex = 0;
        m_iCurSize = 0;
    }

    public void Release()
    {
        m_pData = null;
    }

    public bool IsEmpty()
    {
        if (m_iCurSize <= 0)
        {
            return true;
        }
        return false;
    }

    public bool IsFull()
    {
        if (m_iCurSize >= m_iMaxSize)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads a physical slot directly, ignoring front and size, so it may return stale or default
    /// values.
    /// </summary>
    public T GetStatic(int iIndex)
    {
        if (iIndex >= m_iMaxSize)
        {
            Debug.Log("Queue.Get() - error - if(iIndex >= m_iMaxSize)");
            return default(T);
        }

        T e = m_pData[iIndex];
        return e;
    }

    public bool IsExistDynamic(int iIndex)
    {
        if (iIndex < 0 || iIndex >= m_iCurSize)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Maps a logical position to a physical slot with one wrap. Example: with capacity 4 and front
    /// at 3, index 2 gives 5, which wraps to slot 1. Positions at or past the size return
    /// default(T).
    /// </summary>
    public T GetDynamic(int iIndex)
    {
        if (iIndex >= m_iCurSize)
        {
            return default(T);
        }

        int iIndex1 = m_iFrontIndex + iIndex;
        if (iIndex1 >= m_iMaxSize)
        {
            iIndex1 -= m_iMaxSize;
        }

        T e = m_pData[iIndex1];
        return e;
    }

    public T GetFront()
    {
        if (m_iCurSize <= 0)
        {
            return default(T);
        }

        T data = m_pData[m_iFrontIndex];
        return data;
    }

    /// <summary>
    /// Steps the front back one slot, wrapping from 0 to the last slot, and stores the item there.
    /// Example: with capacity 4 and front 0, the new item goes into slot 3.
    /// </summary>
    public bool PushFront(T pIn)
    {
        if (m_iCurSize >= m_iMaxSize)
        {
            return false;
        }

        m_iFrontIndex--;
        if (m_iFrontIndex < 0)
        {
            m_iFrontIndex = m_iMaxSize - 1;
        }

        m_pData[m_iFrontIndex] = pIn;

        ++m_iCurSize;
        return true;
    }

    /// <summary>
    /// The last element sits at front + size - 1, wrapped once. Example: capacity 4, front 3 and
    /// size 3 give 5, which is slot 1.
    /// </summary>
    public T GetBack()
    {
        if (m_iCurSize <= 0)
        {
            return default(T);
        }
        int iIndexTemp = m_iFrontIndex + (m_iCurSize - 1);
        if (iIndexTemp >= m_iMaxSize)
        {
            iIndexTemp -= m_iMaxSize;
        }

        T data = m_pData[iIndexTemp];
        return data;
    }

    /// <summary>
    /// Writes into the first slot after the back (front + size, wrapped once) and grows the size;
    /// the front index does not move.
    /// </summary>
    public bool PushBack(T pIn)
    {
        if (m_iCurSize >= m_iMaxSize)
        {
            return false;
        }
        int iIndexTmp = m_iFrontIndex + m_iCurSize;
        if (iIndexTmp >= m_iMaxSize)
        {
            iIndexTmp -= m_iMaxSize;
        }

        m_pData[iIndexTmp] = pIn;

        ++m_iCurSize;
        return true;
    }

    /// <summary>
    /// Drops the last element by shrinking the size. The slot keeps its value and becomes the next
    /// back write position.
    /// </summary>
    public void PopBack()
    {
        if (m_iCurSize <= 0)
        {
            return;
        }
        --m_iCurSize;
    }

    /// <summary>
    /// Moves the front forward with wraparound; returns false on an empty queue.
    /// </summary>
    public bool PopFront()
    {
        if (m_iCurSize <= 0)
        {
            return false;
        }
        ++m_iFrontIndex;
        if (m_iFrontIndex >= m_iMaxSize)
        {
            m_iFrontIndex = 0;
        }

        --m_iCurSize;
        return true;
    }

    /// <summary>
    /// Removes the first element equal to elem, searching from the front. A match at the front or
    /// back pops that end; a match in the middle shifts every later element one position toward the
    /// front and shrinks the size. Example: for A B C D, removing B copies C over B and D over C,
    /// leaving A C D. Nothing happens when no element matches.
    /// </summary>
    public void Pop(T elem)
    {
        if (m_iCurSize <= 0)
        {
            return;
        }

        // Walks logical positions from the front, wrapping physical slots at m_iMaxSize.
        int iMaxCount = m_iCurSize;
        for (int i = 0; i < iMaxCount; i++)
        {
            if (!elem.Equals(m_pData[(m_iFrontIndex + i) % m_iMaxSize]))
            {
                continue;
            }

            if (0 == i)
            {
                PopFront();
                break;
            }

            else if (i == (iMaxCount - 1))
            {
                PopBack();
                break;
            }

            else
            {

                for (int j = i; j < iMaxCount; j++)
                {
                    if ((j + 1) < iMaxCount)
                    {
                        m_pData[(m_iFrontIndex + j) % m_iMaxSize] = m_pData[(m_iFrontIndex + j + 1) % m_iMaxSize];
                    }
                }

                m_iCurSize--;
                break;
            }
        }
    }

    /// <summary>
    /// Returns the front element and removes it in one step, with the same index movement as
    /// PopFront. An empty queue returns default(T) and changes nothing.
    /// </summary>
    public T GetFrontAndPop()
    {
        if (m_iCurSize <= 0)
        {
            return default(T);
        }
        T data = m_pData[m_iFrontIndex];
        ++m_iFrontIndex;
        if (m_iFrontIndex >= m_iMaxSize)
        {
            m_iFrontIndex = 0;
        }
        --m_iCurSize;
        return data;
    }

    public int GetSize()
    {
        return m_iCurSize;
    }

    private T[] m_pData = null;
    private int m_iMaxSize = 0;
    private int m_iFrontIndex = 0;  // front의 실제 위치
    private int m_iCurSize = 0;
};

/// <summary>
/// One pooled unit of a web exchange. Its Buffer first holds the outgoing request bytes and is then
/// overwritten by the response. The public fields carry the request, its async result, the response
/// stream and the count of response bytes received.
/// </summary>
internal class Packet
{
    /// <summary>
    /// Header length: a two-byte total size followed by a group byte and a message byte.
    /// </summary>
    public const int HEADER_BYTE = 4;

    public Packet(int iMaxBufferSize)
    {
        m_pBuffer = new Buffer(iMaxBufferSize);
    }

    /// <summary>
    /// Frees the Buffer; GetBuffer returns null afterwards.
    /// </summary>
    public void Release()
    {
        m_pBuffer.Release();
        m_pBuffer = null;
    }

    /// <summary>
    /// Prepares the packet for reuse: empties the buffer and clears every per-request reference and
    /// the received count.
    /// </summary>
    public void Reset()
    {
        m_pBuffer.Reset();
        m_pReqRef = null;
        m_pResStreamRef = null;
        m_pAsyncResult = null;
        m_iRecvSize = 0;
    }

    public Buffer GetBuffer()
    {
        return m_pBuffer;
    }

    private Buffer m_pBuffer = null;
    public WebRequest m_pReqRef = null;
    public IAsyncResult m_pAsyncResult = null;
    public Stream m_pResStreamRef = null;
    public int m_iRecvSize = 0;
}
