using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;
using UnityEngine;

// XML을 위한 Test네트웍(HTTP 프로토콜을 이용한다)
public class WebCheckNetwork
{
    /// <summary>
    /// Callbacks are invoked from Update, never from the thread-pool callbacks, so handlers run on
    /// the thread that calls Update.
    /// </summary>
    private WebCheckNetwork.OnRecvCallback m_pRecvCallback = null;	// 모든 Asset을 수신했을때 발행하는 콜백
    private WebCheckNetwork.OnErrorCallback m_pErrorCallback = null;	// 오류가 발생하였을때 발행하는 콜백


    public enum eNetError
    {
        SERVER_OFF = 0,
    }

    public delegate void OnRecvCallback(PacketReader pReader);

    public delegate void OnErrorCallback(eNetError e);

    private PacketReader m_pPacketReader = new PacketReader();
    private string m_pUrl = string.Empty;

    // 패킷을 최대한 재사용한다.(필요할때마다 생성하였다가 파괴하지 않는다.)
    private List<Packet> m_tPacketPool = new List<Packet>();
    /// <summary>
    /// Filled by ReadCallBack on a pool thread and drained in Update.
    /// </summary>
    private System.Collections.Generic.Queue<Packet> m_tRecvQueue = new System.Collections.Generic.Queue<Packet>();

    // 발생한 오류에 대한 기록을 보관하는 큐
    private System.Collections.Generic.Queue<eNetError> m_tErrorQueue = new System.Collections.Generic.Queue<eNetError>();

    /// <summary>
    /// Converted to milliseconds when the wait is registered, so 30 gives 30000 ms.
    /// </summary>
    public static int RESPONSE_TIMEOUT_SEC = 30;


    /*-----------------*/
    /* External Method */
    /*-----------------*/

    public WebCheckNetwork(Framework pFW, string pUrl)
    {
        m_pUrl = pUrl;
    }


    public void Release()
    {
    }


    // 모든 Asset을 수신했을때 발행하는 콜백을 지정함
    public void SetRecvCallback(WebCheckNetwork.OnRecvCallback pCallback)
    {
        m_pRecvCallback = pCallback;
    }


    // 오류가 발생하였을때 발행하는 콜백을 지정함
    public void SetErrorCallback(WebCheckNetwork.OnErrorCallback pCallback)
    {
        m_pErrorCallback = pCallback;
    }

	
	public void Update( float dt )
    {
		// 받은 패킷을 처리함
        if (m_tRecvQueue.Count > 0)
        {
			// 큐에서 패킷을 1개 추출함
			Packet packet ;
			lock (m_tRecvQueue) packet = m_tRecvQueue.Dequeue() ;

			// 읽기 개체를 초기화함
			m_pPacketReader.Reset();

			// 패킷이 담은 데이타를 읽기 개체에 설정함
			m_pPacketReader.SetPacketData(packet.GetBuffer().GetData(), packet.m_iRecvSize) ;

			// 패킷을 처리함
            if (m_pRecvCallback != null)
                m_pRecvCallback(m_pPacketReader);
            else {
				UnityEngine.Debug.LogError("Not setting OnRecvCallback()");
			}

			// 패킷을 풀에 넣어줌
			DeletePacket(packet) ;
        }
		
		// 발생한 오류가 있는지 검사함
		if (m_tErrorQueue.Count > 0)
		{
			eNetError eError ;
			lock (m_tErrorQueue) eError = m_tErrorQueue.Dequeue() ;
			// 오류를 처리함
            if (m_pErrorCallback != null)
                m_pErrorCallback(eError);
            else
			{
				UnityEngine.Debug.LogError("Not setting OnErrorCallback()");
			}
		}
	}


	// 패킷을 하나 생성함
	private Packet NewPacket()
	{
		lock (m_tPacketPool)
		{
		// Packets are reused. A new 4096-byte packet is made only when the pool is empty.
		if (m_tPacketPool.Count <= 0)
		{
			// 풀이 비어 있으면 패킷을 하나 생성해줌
			m_tPacketPool.Add(new Packet(4096)) ;
		}

		Packet packet = m_tPacketPool[0] ;
		m_tPacketPool.RemoveAt(0) ;

		return packet ;
		}
	}


	// 사용이 끝난 패킷을 지움
	private void DeletePacket(Packet p)
	{
		if (null == p) return ;

		// 패킷을 초기화해줌
		p.Reset() ;

		// 풀에 다시 넣어줌
		lock (m_tPacketPool) m_tPacketPool.Add(p) ;
	}



	// NetworkStateCheck 서버에게 스테이트를 체크을 요청함
    public void SendServerStateCheck()
    {
		UnityEngine.Debug.Log("WebCheckNetwork.SendServerStateCheck(), m_pUrl- " + m_pUrl);
	 
	 	// 패킷을 생성함
		Packet pReqPacket = NewPacket() ;
		
		// WebRequest 객체를 초기화하고 HTTP GET 방식을 설정한다.
		WebRequest pReqRef = HttpWebRequest.Create(m_pUrl);
		pReqRef.Method = "GET";
		pReqPacket.m_pReqRef = pReqRef;

		// 페이지를 읽어들인다.
		IAsyncResult asyncResult = pReqRef.BeginGetResponse(new AsyncCallback(RespCallback), pReqPacket);
		// executeOnlyOnce is true. If no response arrives in time, TimeoutCallback aborts the
		// request. If one arrives, it runs with timedOut false.
		ThreadPool.RegisterWaitForSingleObject (asyncResult.AsyncWaitHandle, new WaitOrTimerCallback(TimeoutCallback), pReqPacket, RESPONSE_TIMEOUT_SEC * 1000, true);
    }


	// 비동기 패킷수신 콜백
	private void RespCallback(IAsyncResult pResResult)
	{
		UnityEngine.Debug.Log("RespCallback()), is completed- "  + pResResult.IsCompleted);
		try
		{
			Packet pResPacket = pResResult.AsyncState as Packet;
			
			// 요청 데이타에서 요청한 페이지의 응답 데이타를 읽어들임
			WebResponse pResRef = pResPacket.m_pReqRef.EndGetResponse (pResResult) ;
			Stream pResStreamRef = pResRef.GetResponseStream();

			// 응답 스트림을 읽는다.
			Buffer pBuff = pResPacket.GetBuffer();
			pResPacket.m_pResStreamRef = pResStreamRef;
			// Read into the buffer until the reply ends; ReadCallBack asks for the rest.
			pResStreamRef.BeginRead (pBuff.GetData(), 0, pBuff.GetMaxSize(), new AsyncCallback(ReadCallBack), pResPacket);
		}
		catch (Exception e)
		{
			// Any failure to get a response, an abort after a timeout included, is treated as the
			// server being off and triggers a reconnect prompt.
			if (null != e && null != e.Message)
			{
				UnityEngine.Debug.LogWarning("Not exist server! Message : " + e.Message);	
			}
			
			Packet pResPacket = pResResult.AsyncState as Packet;
			DeletePacket(pResPacket);
			
			lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);
			
			Framework.ins.InvokeAskReconnect();
		}
	}


	// 비동기 데이타 수신 콜백
	private void ReadCallBack(IAsyncResult asyncResult)
	{
		UnityEngine.Debug.Log ("ReadCallBack())") ;

		// 폴에서 사용중인 패킷 개체를 가져옴
		Packet packet = asyncResult.AsyncState as Packet ;

		// 응답 스트림을 읽음.
		Stream pResStreamRef	= packet.m_pResStreamRef;
		try
		{
			int iRecvSize			= pResStreamRef.EndRead(asyncResult);
			if (iRecvSize > 0)
			{
				// 받아들인 바이트 갯수를 더해줌
				// The reply may come in several chunks: the next read goes on after this one.
				packet.m_iRecvSize += iRecvSize ;
				Buffer pBuff = packet.GetBuffer();
				pResStreamRef.BeginRead (pBuff.GetData(), packet.m_iRecvSize, pBuff.GetMaxSize() - packet.m_iRecvSize, new AsyncCallback(ReadCallBack), packet);
				return;
			}
		}
		catch (Exception e)
		{
			// The connection dropped during the read: handled as in RespCallback.
			UnityEngine.Debug.LogWarning("Not exist server! Message : " + e.Message);
			pResStreamRef.Close();
			DeletePacket(packet);

			lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);

			Framework.ins.InvokeAskReconnect();
			return;
		}
		pResStreamRef.Close();
		// A response with no body sends the packet straight back to the pool.
		if (packet.m_iRecvSize > 0)
		{
			lock (m_tRecvQueue) m_tRecvQueue.Enqueue(packet) ;
		}
		else
		{
			// 데이타가 없다면 패킷을 풀에 넣어줌
			UnityEngine.Debug.Log("Not read data") ;
			
			DeletePacket(packet) ;
		}
	}


	// 서버로 부터 응답이 오지 않을 경우 처리
	private void TimeoutCallback(object state, bool timedOut)
	{
		UnityEngine.Debug.Log ("TimeoutCallback()), timedOut- " + timedOut) ;
		if (timedOut)
		{
			Packet pPacket = state as Packet;
			// Aborting makes the pending response end in RespCallback's catch block, which queues
			// the error and returns the packet to the pool.
			if (null != pPacket.m_pReqRef)
			{
				pPacket.m_pReqRef.Abort();
				UnityEngine.Debug.Log("TimeoutCallback()), request.Abort()");
			}
			else
			{
				lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);
			
				// 패킷을 풀에 넣어줌
				DeletePacket(pPacket) ;
			}
		}
		else
		{
			//이 경우 비동기 메서드가 완료된 경우임으로  ResponseCallback이 발행되었다고 가정할수있음
		}
	}
}
