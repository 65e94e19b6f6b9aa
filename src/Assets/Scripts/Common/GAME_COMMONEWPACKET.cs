/*
 * Two packet builders, T_VRUDP_UDPHEADER and PACKET_BASE, write values into their own 81920-byte
 * buffer and read values back out of a caller-supplied array, both driven by the single cursor
 * m_uiOffset. Each encoder writes at the cursor and advances it by the field width, and each
 * decoder reads from the passed array at the cursor and advances it the same way. A packet is
 * built by EncodeTPacket for the header, then field encoders, then InsertPacketLen to stamp the
 * total into bytes 0-1, then GetPacket to copy out the written bytes. Because both directions
 * share the cursor, m_uiOffset must be set before decoding or reusing an instance.
 */
using UnityEngine;
using System;

namespace GAME_COMMONHEADPACKET
{
    /// <summary>
    /// Holds both the header field values and the write buffer; the constructor is the only shown
    /// code that rewinds m_uiOffset to 0, so reuse needs the public cursor assigned directly.
    /// </summary>
    public class T_VRUDP_UDPHEADER
    {

        public T_VRUDP_UDPHEADER()
        {
            size = 0;
            flag = 0;
            cmd = 0;
            Seq = 0;
            sid = 0;
            m_uiOffset = 0; 
            // Fixed capacity: a write past the end throws ArgumentException from Buffer.BlockCopy,
            // or IndexOutOfRangeException from the indexed writes in Encode2 and InsertPacketLen.
            m_byBuffer = new byte[81920];
        }

        public ushort size;		// header포함 전체 패킷 사이즈
        public byte flag;			// network flag, 1=암호화, 2=압축
        public ushort cmd;		// protocol command
        public ulong Seq;
        public ulong sid;			// Very Important Parameter !!!

        /// <summary>
        /// Shared cursor for every Encode and Decode method; after encoding it equals the number of
        /// bytes written, which InsertPacketLen and GetPacket rely on.
        /// </summary>
        public int m_uiOffset;
        private byte[] m_byBuffer;


        /// <summary>
        /// Writes a 21-byte header (size 2, flag 1, cmd 2, Seq 8, sid 8) at the cursor; called with
        /// the cursor at 0, size lands in bytes 0-1, which InsertPacketLen overwrites later, and
        /// the cursor ends at 21.
        /// </summary>
        public void EncodeTPacket()
        {
            byte[] b = new byte[2];
            b = BitConverter.GetBytes(size);
            Buffer.BlockCopy(b, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;

            byte[] c = new byte[1];
            // BitConverter has no single-byte overload, so flag is widened to short and only the
            // first of the two returned bytes is copied; on a little-endian machine that byte is
            // flag itself.
            c = BitConverter.GetBytes((short)flag);
            Buffer.BlockCopy(c, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;

            byte[] e = new byte[2];
            e = BitConverter.GetBytes(cmd);
            Buffer.BlockCopy(e, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;

            byte[] f = new byte[8];
            f = BitConverter.GetBytes(Seq);
            Buffer.BlockCopy(f, 0, m_byBuffer, m_uiOffset, 8);
            m_uiOffset += 8;

            byte[] g = new byte[8];
            g = BitConverter.GetBytes(sid);
            Buffer.BlockCopy(g, 0, m_byBuffer, m_uiOffset, 8);
            m_uiOffset += 8;
        }


        /// <summary>
        /// A char is written as its two raw UTF-16 code-unit bytes in machine byte order.
        /// </summary>
        public void EncodeTchar(char n)
        {
            byte[] num = new byte[2];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        public char DecodeTchar(byte[] data)
        {
            char n = BitConverter.ToChar(data, m_uiOffset);
            m_uiOffset += 2;
            return n;
        }

        /// <summary>
        /// Same widening trick as the header flag: only the first of the two short bytes is kept.
        /// </summary>
        public void EncodeTbyte(byte n)
        {
            byte[] num = new byte[1];

            num = BitConverter.GetBytes((short)n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;
        }
        public byte DecodeTbyte(byte[] data)
        {
            byte n = data[m_uiOffset];
            m_uiOffset += 1;
            return n;
        }

        public void EncodeTushort(ushort n)
        {
            byte[] num = new byte[2];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        public ushort DecodeTushort(byte[] data)
        {
            ushort n = BitConverter.ToUInt16(data, m_uiOffset);
            m_uiOffset += 2;
            return n;
        }

        public void EncodeTuint(uint n)
        {
            byte[] num = new byte[4];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }
        public uint DecodeTuint(byte[] data)
        {
            uint n = BitConverter.ToUInt32(data, m_uiOffset);
            m_uiOffset += 4;
            return n;
        }

        public void EncodeTulong(ulong n)
        {
            byte[] num = new byte[8];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 8);
            m_uiOffset += 8;
        }
        public long DecodeTlong(byte[] data)
        {
            long n = BitConverter.ToInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return n;
        }
        public ulong DecodeTulong(byte[] data)
        {
            ulong n = BitConverter.ToUInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return n;
        }

        /// <summary>
        /// Copies typeSize bytes starting at the cursor but leaves m_uiOffset unchanged, so moving
        /// past them is left to IncOffSet.
        /// </summary>
        public byte[] DecodeTArray(byte[] data, ushort typeSize)
        {
            byte[] value = new byte[typeSize];
            Buffer.BlockCopy(data, m_uiOffset, value, 0, value.Length);
            return value;
        }
        /// <summary>
        /// A one-byte count, so at most 255 elements; DecodeVectorCount below reads a two-byte
        /// count instead.
        /// </summary>
        public byte DecodeArrayCount(byte[] data)
        {
            byte count = data[m_uiOffset];
            IncOffSet(1);
            return count;
        }
        public ushort DecodeVectorCount(byte[] data)
        {
            ushort count = BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);
            return count;
        }

        /// <summary>
        /// Writes a two-byte byte-count prefix, then UTF-16 little-endian text; for "AB" that is 04
        /// 00 41 00 42 00 and the cursor advances by 6. Lengths above 65535 bytes keep only their
        /// low 16 bits in the prefix.
        /// </summary>
        public void EncodeTstring(string n)
        {
            byte[] temp = System.Text.Encoding.Unicode.GetBytes(n);
            Encode2(m_byBuffer, (ushort)temp.Length);
            IncOffSet(2);
            Buffer.BlockCopy(temp, 0, m_byBuffer, m_uiOffset, temp.Length);
            m_uiOffset += temp.Length;
        }
        /// <summary>
        /// Reads the two-byte prefix as a byte count, not a character count, then decodes that many
        /// bytes as UTF-16.
        /// </summary>
        public string DecodeTstring(byte[] data)
        {
            ushort _size = BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);

            // A zero prefix returns the literal text "empty", so an encoded "" comes back as
            // "empty" rather than "".
            if (_size == 0)
            {
                return "empty";
            }

            byte[] temp = new byte[_size];
            Buffer.BlockCopy(data, m_uiOffset, temp, 0, (int)(_size));
            m_uiOffset += _size;
            string a = System.Text.Encoding.Unicode.GetString(temp);

            return a;
        }

        /// <summary>
        /// Writes n low byte first regardless of machine byte order, at the cursor, without
        /// advancing it; callers pair it with IncOffSet(2).
        /// </summary>
        public void Encode2(byte[] pDes, ushort n)
        {
            pDes[m_uiOffset] = (byte)(n & 0xff);
            pDes[m_uiOffset + 1] = (byte)((n >> 8) & 0xff);
        }

        public void IncOffSet(int offset)
        {
            m_uiOffset += offset;
        }

        /// <summary>
        /// Stamps the current cursor into bytes 0-1, low byte first; after a 21-byte header plus
        /// one EncodeTuint the cursor is 25, giving 0x19 0x00. It must run after the last field is
        /// encoded, and totals above 65535 keep only their low 16 bits.
        /// </summary>
        public void InsertPacketLen()
        {
            int packetLength = m_uiOffset;
            m_byBuffer[0] = (byte)(packetLength & 0xff);
            m_byBuffer[1] = (byte)((packetLength >> 8) & 0xff);
        }
        /// <summary>
        /// Returns the internal array itself, so changes made through it alter what GetPacket later
        /// copies.
        /// </summary>
        public byte[] GetBuffer() { return m_byBuffer; }
        public int GetPacketLen() { return m_uiOffset; }

        /// <summary>
        /// Copies only the first m_uiOffset bytes, so the result is exactly the encoded packet.
        /// </summary>
        public byte[] GetPacket()
        {
            byte[] buffer = new byte[m_uiOffset];
            Buffer.BlockCopy(m_byBuffer, 0, buffer, 0, m_uiOffset);

            return buffer;
        }
        /// <summary>
        /// Inverts every bit of each byte and reassembles them in machine order; on little-endian
        /// this equals ~PacketID, e.g. 0x00000001 becomes 0xFFFFFFFE.
        /// </summary>
        public uint ReversePacketID(uint PacketID)
        {
            byte[] data = new byte[4];

            data[0] = (byte)(~PacketID & 0xFF);
            data[1] = (byte)(~(PacketID >> 8) & 0xFF);
            data[2] = (byte)(~(PacketID >> 16) & 0xFF);
            data[3] = (byte)(~(PacketID >> 24) & 0xFF);
            return BitConverter.ToUInt32(data, 0);
        }

    }

    /// <summary>
    /// Same cursor-and-buffer scheme as T_VRUDP_UDPHEADER, with an 8-byte header and added short,
    /// int and UTF-8 methods.
    /// </summary>
    public class PACKET_BASE
    {
        public PACKET_BASE()
        {
            Len = 0;
            Crypt = 0;
            Seq = 0;
            Type_ID = 0;
            m_uiOffset = 0;
            m_byBuffer = new byte[81920];
        }

        /// <summary>
        /// Writes an 8-byte header (Len 2, Crypt 1, Seq 1, Type_ID 4), leaving the cursor at 8 when
        /// started from 0; Len is later overwritten by InsertPacketLen.
        /// </summary>
        public void EncodeTPacket()
        {
            byte[] b = new byte[2];
            b = BitConverter.GetBytes(Len);
            Buffer.BlockCopy(b, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;

            byte[] c = new byte[1];
            c = BitConverter.GetBytes((short)Crypt);
            Buffer.BlockCopy(c, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;

            byte[] d = new byte[1];
            // Seq is a single byte here, widened to short with only the first byte copied, unlike
            // the 8-byte Seq in the other header.
            d = BitConverter.GetBytes((short)Seq);
            Buffer.BlockCopy(d, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;

            byte[] e = new byte[4];
            e = BitConverter.GetBytes(Type_ID);
            Buffer.BlockCopy(e, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }

        public ushort Len;
        public byte Crypt;
        public byte Seq;
        public uint Type_ID;

        public int m_uiOffset;

        /// <summary>
        /// Protected rather than private, so derived classes can write into the buffer directly.
        /// </summary>
        protected byte[] m_byBuffer;


        public void EncodeTchar(char n)
        {
            byte[] num = new byte[2];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        public char DecodeTchar(byte[] data)
        {
            char n = BitConverter.ToChar(data, m_uiOffset);
            m_uiOffset += 2;
            return n;
        }

        public void EncodeTbyte(byte n)
        {
            byte[] num = new byte[1];

            num = BitConverter.GetBytes((short)n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;
        }
        public byte DecodeTbyte(byte[] data)
        {
            byte n = data[m_uiOffset];
            m_uiOffset += 1;
            return n;
        }

        public void EncodeTushort(ushort n)
        {
            byte[] num = new byte[2];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        public ushort DecodeTushort(byte[] data)
        {
            ushort n = BitConverter.ToUInt16(data, m_uiOffset);
            m_uiOffset += 2;
            return n;
        }

        /// <summary>
        /// Two's complement in machine order, so -1 is written as FF FF.
        /// </summary>
        public void EncodeTshort(short n)
        {
            byte[] num = new byte[2];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        public short DecodeTshort(byte[] data)
        {
            short n = BitConverter.ToInt16(data, m_uiOffset);
            m_uiOffset += 2;
            return n;
        }

        public void EncodeTuint(uint n)
        {
            byte[] num = new byte[4];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }
        public uint DecodeTuint(byte[] data)
        {
            uint n = BitConverter.ToUInt32(data, m_uiOffset);
            m_uiOffset += 4;
            return n;
        }

        public void EncodeTint(int n)
        {
            byte[] num = new byte[4];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }
        public int DecodeTint(byte[] data)
        {
            int n = BitConverter.ToInt32(data, m_uiOffset);
            m_uiOffset += 4;
            return n;
        }

        public void EncodeTulong(ulong n)
        {
            byte[] num = new byte[8];

            num = BitConverter.GetBytes(n);
            Buffer.BlockCopy(num, 0, m_byBuffer, m_uiOffset, 8);
            m_uiOffset += 8;
        }
        /// <summary>
        /// Reads as signed the same 8 bytes EncodeTulong writes, so 0xFFFFFFFFFFFFFFFF comes back
        /// as -1.
        /// </summary>
        public long DecodeTlong(byte[] data)
        {
            long n = BitConverter.ToInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return n;
        }
        public ulong DecodeTulong(byte[] data)
        {
            ulong n = BitConverter.ToUInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return n;
        }

        public byte[] DecodeTArray(byte[] data, ushort typeSize)
        {
            byte[] value = new byte[typeSize];
            Buffer.BlockCopy(data, m_uiOffset, value, 0, value.Length);
            return value;
        }
        public byte DecodeArrayCount(byte[] data)
        {
            byte count = data[m_uiOffset];
            IncOffSet(1);
            return count;
        }
        public ushort DecodeVectorCount(byte[] data)
        {
            ushort count = BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);
            return count;
        }

        public void EncodeTstring(string n)
        {
            byte[] temp = System.Text.Encoding.Unicode.GetBytes(n);
            Encode2(m_byBuffer, (ushort)temp.Length);
            IncOffSet(2);
            Buffer.BlockCopy(temp, 0, m_byBuffer, m_uiOffset, temp.Length);
            m_uiOffset += temp.Length;
        }
        /// <summary>
        /// Writes UTF-8 bytes with no length prefix, so a reader needs the byte count from
        /// elsewhere, and DecodeTstring cannot read this output back.
        /// </summary>
        public void Tstring(string str)
        {
            byte[] temp = System.Text.Encoding.UTF8.GetBytes(str);
            Buffer.BlockCopy(temp, 0, m_byBuffer, m_uiOffset, temp.Length);
            m_uiOffset += temp.Length;
        }
        /// <summary>
        /// Expects the UTF-16 form from EncodeTstring; a zero prefix yields "empty" as above.
        /// </summary>
        public string DecodeTstring(byte[] data)
        {
            ushort _size = BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);

            if (_size == 0)
            {
                return "empty";
            }

            byte[] temp = new byte[_size];
            Buffer.BlockCopy(data, m_uiOffset, temp, 0, (int)(_size));
            m_uiOffset += _size;
            string a = System.Text.Encoding.Unicode.GetString(temp);

            return a;
        }

        public void Encode2(byte[] pDes, ushort n)
        {
            pDes[m_uiOffset] = (byte)(n & 0xff);
            pDes[m_uiOffset + 1] = (byte)((n >> 8) & 0xff);
        }

        public void IncOffSet(int offset)
        {
            m_uiOffset += offset;
        }

        /// <summary>
        /// Same little-endian length stamp as the other class; it fills the 2-byte Len field of the
        /// 8-byte header.
        /// </summary>
        public void InsertPacketLen()
        {
            int packetLength = m_uiOffset;
            m_byBuffer[0] = (byte)(packetLength & 0xff);
            m_byBuffer[1] = (byte)((packetLength >> 8) & 0xff);
        }
        public byte[] GetBuffer() { return m_byBuffer; }
        public int GetPacketLen() { return m_uiOffset; }

        public byte[] GetPacket()
        {
            byte[] buffer = new byte[m_uiOffset];
            Buffer.BlockCopy(m_byBuffer, 0, buffer, 0, m_uiOffset);

            return buffer;
        }
        /// <summary>
        /// Bytewise bit inversion, identical to the other class's ReversePacketID.
        /// </summary>
        public uint ReversePacketID(uint PacketID)
        {
            byte[] data = new byte[4];

            data[0] = (byte)(~PacketID & 0xFF);
            data[1] = (byte)(~(PacketID >> 8) & 0xFF);
            data[2] = (byte)(~(PacketID >> 16) & 0xFF);
            data[3] = (byte)(~(PacketID >> 24) & 0xFF);
            return BitConverter.ToUInt32(data, 0);
        }
    }
}
