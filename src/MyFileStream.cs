/*
 * Serializes ints, shorts, UTF-8 strings and int arrays into an in-memory buffer, and reads them
 * back from a buffer passed to the constructor. Multi-byte values are written high byte first by
 * reversing BitConverter's output, and each string carries a two-byte length prefix. A reader must
 * therefore call the Read methods in exactly the order the Write methods were used. Arrays store
 * no count or shape, so the reader supplies an array of the right size to fill.
 */
using System.IO;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class MyFileStream
{
    private MemoryStream ms;
    private int pos;

    public MyFileStream()
    {
        ms = new MemoryStream();
    }

    /// <summary>
    /// Wraps the given bytes for reading; the stream starts at position 0.
    /// </summary>
    public MyFileStream(byte[] _data)
    {
        ms = new MemoryStream(_data);
    }

    public byte[] GetBytes()
    {
        return ms.ToArray();
    }

    public void CloseStream()
    {
        ms.Close();
        ms.Dispose();
    }

    public void Close()
    {
        CloseStream();
    }

    /// <summary>
    /// On a little-endian machine BitConverter gives the low byte first, so reversing the bytes
    /// writes big-endian: 1 becomes 00 00 00 01.
    /// </summary>
    public void WriteInt(int n)
    {
        byte[] data = BitConverter.GetBytes(n);
        ms.WriteByte(data[3]);
        ms.WriteByte(data[2]);
        ms.WriteByte(data[1]);
        ms.WriteByte(data[0]);
        pos+=data.Length;
    }

    public void WriteShort(short n)
    {
        byte[] data = BitConverter.GetBytes(n);
        ms.WriteByte(data[1]);
        ms.WriteByte(data[0]);
        pos += data.Length;
    }

    /// <summary>
    /// The prefix is the UTF-8 byte count, not the character count, and a short holds at most
    /// 32767.
    /// </summary>
    public void WriteString(string s)
    {
        byte[] data = Encoding.UTF8.GetBytes(s);
        WriteShort((short)data.Length);
        ms.Write(data, 0, data.Length);

        pos += data.Length;
    }

    /// <summary>
    /// Stored as its ToString text with a length prefix; ReadFloat parses that text back.
    /// </summary>
    public void WriteFloat(float n)
    {
        WriteString(n.ToString());
    }

    public void WriteIntArray(int[] na)
    {
        for (int i = 0; i < na.Length; i++)
        {
            WriteInt(na[i]);
        }
    }

    public void WriteIntArray2(int[,] na)
    {
        for (int i = 0; i < na.GetLength(0); i++)
        {
            for (int j = 0; j < na.GetLength(1); j++)
            {
                WriteInt(na[i, j]);
            }
        }
    }

    public void WriteIntArray(ObscuredInt[] na)
    {
        for (int i = 0; i < na.Length; i++)
        {
            WriteInt((int)na[i]);
        }
    }

    public int ReadInt()
    {
        byte[] data = new byte[4];

        // Bytes are placed in reverse to undo WriteInt's ordering; past the end, ReadByte returns
        // -1 and the cast stores 255.
        data[3] = (byte)ms.ReadByte();
        data[2] = (byte)ms.ReadByte();
        data[1] = (byte)ms.ReadByte();
        data[0] = (byte)ms.ReadByte();

        pos += 4;
        return BitConverter.ToInt32(data, 0);
    }

    public short ReadShort()
    {
        byte[] data = new byte[2];

        data[1] = (byte)ms.ReadByte();
        data[0] = (byte)ms.ReadByte();

        pos += 2;
        return BitConverter.ToInt16(data, 0);
    }

    public string ReadString()
    {
        int size = ReadShort();
        byte[] data = new byte[size];
        ms.Read(data, 0, size);

        pos += size;
        return Encoding.UTF8.GetString(data);
    }

    public float ReadFloat()
    {
        return float.Parse(ReadString());
    }

    /// <summary>
    /// Fills and returns the caller's array; its length decides how many ints are read.
    /// </summary>
    public int[] ReadIntArray(int[] na)
    {
        for (int i = 0; i < na.Length; i++)
        {
            na[i] = ReadInt();
        }
        return na;
    }

    public int[,] ReadIntArray2(int[,] na)
    {
        for (int i = 0; i < na.GetLength(0); i++)
        {
            for (int j = 0; j < na.GetLength(1); j++)
            {
                na[i, j] = ReadInt();
            }
        }
        return na;
    }

    public ObscuredInt[] ReadIntArray(ObscuredInt[] na)
    {
        for (int i = 0; i < na.Length; i++)
        {
            na[i] = ReadInt();
        }
        return na;
    }
}
