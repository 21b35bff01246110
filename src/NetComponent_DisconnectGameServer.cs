/*
 * Connects to the game server at an address set beforehand through SetIP. Once the connect
 * callback reports success, it registers a reply handler and sends a packet carrying the stored
 * network key. The reply fires OnDisconnectGameServer. A failed connection ends the component
 * through Failure.
 */
using System;
using UnityEngine;

public class NetComponent_DisconnectGameServer : EventComponent_SuccessOrFailure
{
	private bool m_isSetIP;

	public onDiconnectGameServer OnDisconnectGameServer;

	public NetComponent_DisconnectGameServer()
	{
		this.m_PacketListner.AddPacketProc(PacketType.SC_ANS_LOGIN, this.RecvConnectionGameServer);
	}

	public void SetIP(string _ip, int _port)
	{
		NetworkManager.Inst.SetIPAdress(_ip, _port);
		this.m_isSetIP = true;
	}

	protected override void OnComponent()
	{
		base.OnComponent();
		DEBUG.Log("LoginGameServer");
		// Without a prior SetIP call this reports failure and never listens for a connection.
		if (!this.m_isSetIP)
		{
			this.Failure();
		}
		else
		{
			NetworkManager.OnConnectCallback += this.RecvConneted;
			NetworkManager.Inst.Connect();
		}
	}

	private void RecvConneted(bool _isConnect)
	{
		// Unsubscribes before checking the result, so this handler runs once per connect attempt,
		// on success or failure.
		NetworkManager.OnConnectCallback -= this.RecvConneted;
		if (!_isConnect)
		{
			this.Failure();
			return;
		}
		// Registered before the packet is sent, so a SC_ANS_NETWORKKEY reply cannot arrive with no
		// handler.
		this.m_PacketListner.AddPacketProc(PacketType.SC_ANS_NETWORKKEY, this.RecvLogOut);
		Packet packet = new Packet();
		packet.Refresh();
		packet.Type = 301;
		packet.Write((byte)3);
		packet.Write(Convert.ToInt64(PreGameServerInfo.network_key));
		packet.Send();
	}

	private void RecvLogOut(Packet _pac)
	{
		this.OnDisconnectGameServer();
	}

	private void RecvConnectionGameServer(Packet _pac)
	{
	}

	public delegate void onDiconnectGameServer();
}
