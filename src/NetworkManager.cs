using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The connection to the game server. Packets are received on a worker and handed to the
/// PacketListeners in Update, on the main thread.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public delegate void Callback(bool _isConnect);

    /// <summary>Called on the main thread once a Connect succeeds (with the key) or fails.</summary>
    public static Callback OnConnectCallback;

    static NetworkManager m_inst;

    string m_ip;
    int m_port;
    TcpClient m_client;
    Stream m_stream;
    ConcurrentQueue<Packet> m_received = new ConcurrentQueue<Packet>();
    bool m_connecting = false;

    public static NetworkManager Inst
    {
        get
        {
            if (m_inst == null)
                m_inst = new GameObject("NetworkManager").AddComponent<NetworkManager>();
            return m_inst;
        }
    }

    /// <summary>The key the game server handed out, as one number.</summary>
    public static long Network_Key
    {
        get { return Convert.ToInt64(PreGameServerInfo.network_key); }
    }

    public void SetIPAdress(string _ip, int _port)
    {
        m_ip = _ip;
        m_port = _port;
    }

    public void Connect()
    {
        Disconnect();
        m_connecting = true;
        TcpClient client = m_client = new TcpClient();
        ConcurrentQueue<Packet> received = m_received = new ConcurrentQueue<Packet>();
        Task.Run(() => Receive(client, received));
    }

    public void Disconnect()
    {
        if (m_client != null)
            m_client.Close();
        m_client = null;
        m_stream = null;
    }

    /// <summary>Receives until the connection ends; a null in the queue marks its end.</summary>
    void Receive(TcpClient _client, ConcurrentQueue<Packet> _received)
    {
        try
        {
            _client.Connect(m_ip, m_port);
            BinaryReader reader = new BinaryReader(_client.GetStream());
            while (true)
            {
                ushort length = reader.ReadUInt16();
                ushort type = reader.ReadUInt16();
                _received.Enqueue(new Packet(type, reader.ReadBytes(length)));
            }
        }
        catch (Exception e)
        {
            DEBUG.Log(e.Message);
            _received.Enqueue(null);
        }
    }

    public void Send(Packet _pac)
    {
        if (m_stream == null)
        {
            DEBUG.Log("Not connected: packet " + _pac.Type + " not sent");
            return;
        }
        byte[] body = _pac.Body;
        MemoryStream frame = new MemoryStream();
        frame.Write(BitConverter.GetBytes((ushort)body.Length));
        frame.Write(BitConverter.GetBytes(_pac.Type));
        frame.Write(body);
        m_stream.Write(frame.ToArray());
    }

    void Update()
    {
        Packet pac;
        while (m_received.TryDequeue(out pac))
        {
            bool isKey = pac != null && (PacketType)pac.Type == PacketType.SC_ANS_NETWORKKEY;
            if (isKey)
                PreGameServerInfo.network_key = pac.ReadAsString(20);
            if (m_connecting && (pac == null || isKey))
            {
                // The first packet of a connection is the key the server hands out.
                m_connecting = false;
                if (pac != null)
                    m_stream = m_client.GetStream();
                if (OnConnectCallback != null)
                    OnConnectCallback(pac != null);
                continue;
            }
            if (pac == null)
            {
                m_stream = null;
                continue;
            }
            PacketListener.Dispatch(pac);
        }
    }
}
