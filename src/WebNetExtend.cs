/*
 * Wraps WebNetwork, keeping a framework reference and a packet writer, hooking receive and error
 * callbacks at construction and freeing the writer on Release.
 */
using UnityEngine;
using System.Net.Sockets;

public partial class WebNetExtend : WebNetwork
{
// 멤버 변수
private Framework m_pFW;
private PacketWriter m_pWriter = new PacketWriter(define.MAX_PACKET_BYTE_SIZE);
private int m_iAccountCertifyCount;

//=============================================================
// 생성자 / 소멸자
//=============================================================
public WebNetExtend(Framework pFW, string pUrl) : base(pUrl)
{
	m_pFW=pFW;
	SetRecvCallback(Callback_Recv);
	SetErrorCallback(Callback_Error);
}
//-------------------------------------------------------------
public override void Release()
{
	base.Release();

	if( m_pWriter!=null )
	{
		m_pWriter.Release();
		// Clearing the field makes a repeated Release skip the writer instead of releasing it
		// twice.
		m_pWriter=null;
	}
}
}
