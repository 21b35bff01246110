using System;
using UnityEngine;

/// <summary>
/// The item table (Resources/ItemTable.json) and the player's info from the game server.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    public ItemInfo[] Items;
    public BlueprintInfo[] Blueprints;

    static PacketListener g_Listener = new PacketListener();

    static ItemManager()
    {
        g_Listener.AddPacketProc(PacketType.SC_ANS_USERINFO, RecvUserInfo);
    }

    public ItemManager()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ItemTable").text, this);
    }

    public static ItemManager Item
    {
        get { return Inst; }
    }

    public ItemInfo GetItemInfo(TABLE_TYPE _type, int _idx)
    {
        return Array.Find(Items, i => i.Type == _type && i.ID == _idx);
    }

    public BlueprintInfo GetBlueprintInfo(int _id)
    {
        return Array.Find(Blueprints, i => i.ID == _id);
    }

    /// <summary>Asks the game server for the player's info; the answer lands in PlayerInfo.</summary>
    public static void UpdateUserInfo(USERINFO_TYPE _type, bool _isRefresh)
    {
        Packet pac = new Packet();
        pac.Type = (ushort)PacketType.CS_REQ_USERINFO;
        pac.Write((byte)_type);
        pac.Send();
    }

    static void RecvUserInfo(Packet _pac)
    {
        if ((USERINFO_TYPE)_pac.ReadAsUInt08() == USERINFO_TYPE.CASH_INFO)
            PlayerInfo.Inst.m_Beat = _pac.ReadAsUInt32();
    }
}
