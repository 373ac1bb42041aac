/*
 * Waiting overlay shown while network requests are pending; its only content is the connect
 * message label that SetMsg writes.
 */
using UnityEngine;

public class NetWaitUI : UI {

	private 	UILabel		m_pConnectMsg;								// 접속중 메시지

	public 	override void Init ()	{ base.Init();	
		                              m_pConnectMsg = Find.FindChildComponentLabel(gameObject, "ConnectMsg"); }
	public 	override void ResetContents () { 	}

	protected 	override void OnUpdate (float dt) {}	
	public 	override void UpdateContents () { base.UpdateContents(); }

	public 	void			SetMsg(string pMsg) { m_pConnectMsg.text = pMsg; }
}
