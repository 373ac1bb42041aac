// Stand-in for the game server's packet codec: reads the client's request bytes and writes the reply
// bytes as the client's PacketReader reads them (little-endian; fixed ASCII and UTF-16LE strings,
// zero-padded, no length prefix).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	public class PacketIn
	{
		byte[] m_pBuf;
		int m_iPos;

		public PacketIn(byte[] buf, int pos) { m_pBuf = buf; m_iPos = pos; }

		byte[] Take(int n)
		{
			var r = new byte[n];
			for (int i = 0; i < n; ++i)
				r[i] = m_iPos + i < m_pBuf.Length ? m_pBuf[m_iPos + i] : (byte)0;
			m_iPos += n;
			return r;
		}

		public byte U8() { return Take(1)[0]; }
		public short I16() { return BitConverter.ToInt16(Take(2), 0); }
		public int I32() { return BitConverter.ToInt32(Take(4), 0); }
		public long I64() { return BitConverter.ToInt64(Take(8), 0); }
		public float F32() { return BitConverter.ToSingle(Take(4), 0); }
		public string A(int n) { return Encoding.ASCII.GetString(Take(n)).Split('\0')[0]; }
		public string W(int n) { return Encoding.Unicode.GetString(Take(n * 2)).Split('\0')[0]; }
	}

	public class PacketOut
	{
		List<byte> m_pBuf = new List<byte>();

		public PacketOut U8(int v) { m_pBuf.Add((byte)v); return this; }
		public PacketOut I16(int v) { m_pBuf.AddRange(BitConverter.GetBytes((short)v)); return this; }
		public PacketOut I32(int v) { m_pBuf.AddRange(BitConverter.GetBytes(v)); return this; }
		public PacketOut I64(long v) { m_pBuf.AddRange(BitConverter.GetBytes(v)); return this; }
		public PacketOut F32(float v) { m_pBuf.AddRange(BitConverter.GetBytes(v)); return this; }
		public PacketOut Bool(bool v) { return U8(v ? 1 : 0); }

		// Fixed ASCII field of n bytes; non-ASCII becomes '?', as the client's writer does.
		public PacketOut A(string s, int n)
		{
			var b = new byte[n];
			var src = Encoding.ASCII.GetBytes(s ?? "");
			Array.Copy(src, b, Math.Min(src.Length, n - 1));
			m_pBuf.AddRange(b);
			return this;
		}

		// Fixed UTF-16LE field of n code units.
		public PacketOut W(string s, int n)
		{
			var b = new byte[n * 2];
			var src = Encoding.Unicode.GetBytes(s ?? "");
			Array.Copy(src, b, Math.Min(src.Length, (n - 1) * 2));
			m_pBuf.AddRange(b);
			return this;
		}

		public int Length { get { return m_pBuf.Count; } }

		// The whole packet: i16 size, u8 group, u8 msg, then this body.
		public byte[] ToPacket(byte group, byte msg)
		{
			var r = new byte[4 + m_pBuf.Count];
			BitConverter.GetBytes((short)r.Length).CopyTo(r, 0);
			r[2] = group;
			r[3] = msg;
			m_pBuf.CopyTo(r, 4);
			return r;
		}
	}
}
