// Stand-in for the game server: a plain TCP server on 127.0.0.1 that speaks the client's
// framing (ushort body length, ushort type, body) and answers from its own small data: the
// event rooms, the secret shop list, the quiz event and the one player's beat.
using System.Net.Sockets;
using System.Text;

namespace Servers
{
    public class GameServer
    {
        const ushort SC_ANS_NETWORKKEY = 302, SC_ANS_SECRETUPDATE = 427, SC_ANS_EVENT = 501, SC_ANS_ENTERROOM = 503, SC_ANS_USERINFO = 505;

        record Room(uint Number, string Owner, byte ItemType, uint ItemIdx, byte Day, uint Cost, string Password, bool Ended);

        static readonly Room[] s_rooms =
        {
            new Room(1, "Rose", 1, 101, 1, 100, "3582", false),
            new Room(2, "Tom", 2, 201, 2, 5000, "0419", false),
            new Room(3, "Ann", 1, 102, 0, 100, "7777", true),
        };

        static readonly (DateTime start, DateTime end, byte type, uint id, bool sell)[] s_secretShop =
        {
            (new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), 1, 101, true),
            (new DateTime(2026, 12, 10), new DateTime(2026, 12, 20), 2, 201, false),
            (new DateTime(2026, 12, 12), new DateTime(2027, 1, 12), 1, 102, true),
        };

        readonly List<Stream> m_clients = new();

        public readonly int Port;
        /// <summary>The player's beat (cash); each challenge costs the room's cost.</summary>
        public uint Beat = 1000;
        public byte QuizState = 1;
        public string QuizTime = "2027/01/01-20:00:00.000";
        public uint QuizUsers = 12, QuizRewardType = 1, QuizTotal = 500, QuizPrize = 20;

        public GameServer(int port)
        {
            Port = Loopback.Listen(port, Serve);
        }

        /// <summary>Pushes the quiz event to every client under the given sub-protocol.</summary>
        public void PushQuizEvent(byte subProtocol)
        {
            foreach (Stream s in m_clients.ToArray())
                Send(s, SC_ANS_EVENT, w =>
                {
                    w.Write(subProtocol);
                    w.Write(QuizState);
                    Text(w, QuizTime, 60);
                    w.Write(QuizUsers);
                    w.Write(QuizRewardType);
                    w.Write(QuizTotal);
                    w.Write(QuizPrize);
                });
        }

        void Serve(TcpClient client)
        {
            Stream s = client.GetStream();
            string key = NewKey();
            lock (m_clients)
                m_clients.Add(s);
            Send(s, SC_ANS_NETWORKKEY, w => Text(w, key, 20));
            try
            {
                BinaryReader frames = new BinaryReader(s);
                while (true)
                {
                    int length = frames.ReadUInt16();
                    ushort type = frames.ReadUInt16();
                    BinaryReader r = new BinaryReader(new MemoryStream(frames.ReadBytes(length)));
                    switch (type)
                    {
                        case 301:
                            r.ReadByte();
                            if (r.ReadInt64().ToString() == key)
                            {
                                key = NewKey();
                                Send(s, SC_ANS_NETWORKKEY, w => Text(w, key, 20));
                            }
                            break;
                        case 426:
                            if (r.ReadInt64().ToString() == key)
                                Send(s, SC_ANS_SECRETUPDATE, SecretShop);
                            break;
                        case 500:
                            byte sub = r.ReadByte();
                            uint number = r.ReadUInt32();
                            Room room = s_rooms.FirstOrDefault(x => x.Number == number);
                            string guess = Text(r, 4);
                            Send(s, SC_ANS_EVENT, w => Event(w, sub, room, guess));
                            break;
                        case 502:
                            uint enter = r.ReadUInt32();
                            Room entered = s_rooms.FirstOrDefault(x => x.Number == enter);
                            bool yes = entered != null && entered.Password == Text(r, 4);
                            Send(s, SC_ANS_ENTERROOM, w => w.Write((byte)(yes ? 0 : 1)));
                            break;
                        case 504:
                            byte infoType = r.ReadByte();
                            Send(s, SC_ANS_USERINFO, w =>
                            {
                                w.Write(infoType);
                                w.Write(Beat);
                            });
                            break;
                    }
                }
            }
            catch (IOException)
            {
                lock (m_clients)
                    m_clients.Remove(s);
            }
        }

        static void SecretShop(BinaryWriter w)
        {
            w.Write((ushort)s_secretShop.Length);
            foreach (var item in s_secretShop)
            {
                w.Write(item.start.Ticks);
                w.Write(item.end.Ticks);
                w.Write(item.type);
                w.Write(item.id);
                w.Write((byte)(item.sell ? 1 : 0));
            }
        }

        /// <summary>Sub-protocol 4 asks for a room's event (answer 5), 6 guesses its password (answer 7).</summary>
        void Event(BinaryWriter w, byte sub, Room room, string guess)
        {
            w.Write((byte)(sub + 1));
            if (sub == 4)
            {
                w.Write((byte)(room == null ? 1 : room.Ended ? 2 : 0));
                if (room == null || room.Ended)
                    return;
                w.Write(room.Number * 1000);
                Text(w, room.Owner, 60);
                w.Write(room.ItemType);
                w.Write(room.ItemIdx);
                w.Write(room.Day);
                w.Write(room.Cost);
            }
            else if (room == null || room.Ended)
                w.Write((byte)3);
            else if (Beat < room.Cost)
                w.Write((byte)2);
            else
            {
                Beat -= room.Cost;
                int right = guess.Where((c, i) => room.Password[i] == c).Count();
                int all = "0123456789".Sum(d => Math.Min(guess.Count(c => c == d), room.Password.Count(c => c == d)));
                w.Write((byte)(right == 4 ? 0 : 1));
                if (right == 4)
                    return;
                w.Write((byte)right);
                w.Write((byte)all);
            }
        }

        static string NewKey() => Random.Shared.NextInt64(1, long.MaxValue).ToString();

        static void Text(BinaryWriter w, string text, int width)
        {
            byte[] field = new byte[width];
            Encoding.UTF8.GetBytes(text).CopyTo(field, 0);
            w.Write(field);
        }

        static string Text(BinaryReader r, int width) => Encoding.UTF8.GetString(r.ReadBytes(width)).TrimEnd('\0');

        static void Send(Stream s, ushort type, Action<BinaryWriter> body)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((ushort)0);
            w.Write(type);
            body(w);
            m.Position = 0;
            w.Write((ushort)(m.Length - 4));
            lock (s)
                s.Write(m.ToArray());
        }
    }
}
