using System;
using System.IO;
using System.Text;

/// <summary>
/// One message to or from the game server. On the wire: ushort body length, ushort type, body.
/// </summary>
public class Packet
{
    public ushort Type;

    MemoryStream m_body;
    int m_read;

    public Packet()
    {
        Refresh();
    }

    public Packet(ushort _type, byte[] _body)
        : this()
    {
        Type = _type;
        m_body.Write(_body, 0, _body.Length);
    }

    public void Refresh()
    {
        m_body = new MemoryStream();
        m_read = 0;
    }

    public byte[] Body
    {
        get { return m_body.ToArray(); }
    }

    /// <summary>Reading starts again from the start of the body.</summary>
    public void Rewind()
    {
        m_read = 0;
    }

    public void Write(byte _value)
    {
        m_body.WriteByte(_value);
    }

    public void Write(uint _value)
    {
        m_body.Write(BitConverter.GetBytes(_value));
    }

    public void Write(long _value)
    {
        m_body.Write(BitConverter.GetBytes(_value));
    }

    /// <summary>Writes the text into a fixed-width, NUL-padded field.</summary>
    public void Write(string _value, int _width)
    {
        byte[] field = new byte[_width];
        Encoding.UTF8.GetBytes(_value).CopyTo(field, 0);
        m_body.Write(field);
    }

    public void Send()
    {
        NetworkManager.Inst.Send(this);
    }

    byte[] Read(int _count)
    {
        byte[] bytes = new byte[_count];
        Array.Copy(m_body.GetBuffer(), m_read, bytes, 0, _count);
        m_read += _count;
        return bytes;
    }

    public byte ReadAsUInt08()
    {
        return Read(1)[0];
    }

    public ushort ReadAsUInt16()
    {
        return BitConverter.ToUInt16(Read(2));
    }

    public uint ReadAsUInt32()
    {
        return BitConverter.ToUInt32(Read(4));
    }

    public long ReadAsDateTimeTicks()
    {
        return BitConverter.ToInt64(Read(8));
    }

    /// <summary>Reads a fixed-width, NUL-padded text field.</summary>
    public string ReadAsString(int _bytes)
    {
        return Encoding.UTF8.GetString(Read(_bytes)).TrimEnd('\0');
    }
}
