/*
 * Keeps one shared table of multicast handlers per packet type. Each listener remembers what it
 * added, so RemoveAll takes back only its own. NetworkManager's Update passes received packets to
 * Dispatch on the main thread.
 */
using System.Collections.Generic;

/// <summary>
/// One owner's packet handlers. Every handler that asked for a packet's type gets it, each
/// reading from the start of its body.
/// </summary>
public class PacketListener
{
    public delegate void PacketProcedure(Packet _pac);

    static Dictionary<PacketType, PacketProcedure> g_procs = new Dictionary<PacketType, PacketProcedure>();

    List<KeyValuePair<PacketType, PacketProcedure>> m_procs = new List<KeyValuePair<PacketType, PacketProcedure>>();

    public void AddPacketProc(PacketType _type, PacketProcedure _proc)
    {
        PacketProcedure procs;
        g_procs.TryGetValue(_type, out procs);
        // Adding to a missing entry yields just _proc. Adding the same handler twice makes it run
        // twice.
        g_procs[_type] = procs + _proc;
        m_procs.Add(new KeyValuePair<PacketType, PacketProcedure>(_type, _proc));
    }

    public void RemovePacketProc(PacketType _type, PacketProcedure _proc)
    {
        PacketProcedure procs;
        if (g_procs.TryGetValue(_type, out procs))
            g_procs[_type] = procs - _proc;
        m_procs.Remove(new KeyValuePair<PacketType, PacketProcedure>(_type, _proc));
    }

    public void RemoveAll()
    {
        // The list is copied first because RemovePacketProc edits m_procs during the loop.
        foreach (KeyValuePair<PacketType, PacketProcedure> proc in m_procs.ToArray())
            RemovePacketProc(proc.Key, proc.Value);
    }

    public static void Dispatch(Packet _pac)
    {
        PacketProcedure procs;
        if (!g_procs.TryGetValue((PacketType)_pac.Type, out procs) || procs == null)
            return;
        foreach (PacketProcedure proc in procs.GetInvocationList())
        {
            // Rewinding before each handler lets each one read the body from its start, whatever
            // an earlier handler consumed.
            _pac.Rewind();
            proc(_pac);
        }
    }
}
