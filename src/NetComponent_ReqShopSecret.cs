/// <summary>
/// Requests a shop list from the server and turns the reply into ShopSecretData entries (start and
/// end ticks, id, type, sell flag). OnComponent registers a reply handler and then sends the
/// request; RecvSecretList parses the reply, passes the list once to OnRecvData, and disposes the
/// component.
/// </summary>
public struct ShopSecretData
{
	public ShopSecretData( long _startTick, long _endTick, uint _id, byte _type, bool _isSell )
	{
		startTick = _startTick;
		endTick = _endTick;
		id = _id;
		type = _type;
		isSell = _isSell;
	}

	public long startTick { get; private set; }
	public long endTick { get; private set; }
	public uint id { get; private set; }
	public byte type { get; private set; }
	public bool isSell { get; private set; }
}

public class NetComponent_ReqShopSecret : EventComponent
{
	public delegate void _RecvData( System.Collections.Generic.List<ShopSecretData> datas );
	public _RecvData OnRecvData;

	public NetComponent_ReqShopSecret()
	{
	}

	protected override void OnComponent()
	{
		base.OnComponent();

		// The handler is registered before the request is sent, so it is already in place when the
		// reply arrives.
		m_PacketListner.AddPacketProc( PacketType.SC_ANS_SECRETUPDATE, RecvSecretList );
		Packet _pac = new Packet();
		_pac.Type = 426;
		_pac.Write( NetworkManager.Network_Key );
		_pac.Send();
	}

	void RecvSecretList( Packet _pac )
	{
		// Unregistering right away means each request handles only one reply.
		m_PacketListner.RemovePacketProc( PacketType.SC_ANS_SECRETUPDATE, RecvSecretList );

		if ( OnRecvData != null )
		{
			System.Collections.Generic.List<ShopSecretData> datas = new System.Collections.Generic.List<ShopSecretData>();
			// The count is a 16-bit field, so 0 to 65535 entries; a zero count still delivers an
			// empty list.
			int count = _pac.ReadAsUInt16();
			for ( int i = 0; i < count; ++i )
			{
				long _s = _pac.ReadAsDateTimeTicks();
				long _e = _pac.ReadAsDateTimeTicks();
				// The packet carries type before id, while the constructor takes id first.
				byte _t = _pac.ReadAsUInt08();
				uint _id = _pac.ReadAsUInt32();
				bool _isSell = _pac.ReadAsUInt08() == 1;
				datas.Add( new ShopSecretData( _s, _e, _id, _t, _isSell ) );
			}
			OnRecvData( datas );
			OnRecvData = null;
		}
		// Disposal happens even when no callback was set.
		Dispose();
	}

	public void Refresh()
	{
		// Re-registers the handler and re-sends the request.
		OnComponent();
	}
}
