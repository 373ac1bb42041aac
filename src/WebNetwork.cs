/*
 * Sends binary requests to one server URL as HTTP GET and delivers the replies on the caller's
 * thread. Send fills a pooled Packet with a four-byte header and the payload, writes the bytes as
 * comma-separated decimals in the data query parameter, and starts an asynchronous request.
 * RespCallback and ReadCallBack run on thread-pool threads: they read the reply into the same
 * packet and queue it on m_tRecvQueue, or queue SERVER_OFF on failure. A registered wait aborts a
 * request that gets no response within RESPONSE_TIMEOUT_SEC. Update passes at most one reply and
 * one error per call to the callbacks and returns the packet to the pool.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Threading;
using System.IO;
using System.Collections.Generic;

// Get 방식으로 값을 보낸다.
public class WebNetwork
{
    /// <summary>
    /// Receives the group and message bytes from the reply header and a reader positioned just
    /// after that header. The reader shares the packet's buffer, which goes back to the pool as
    /// soon as the callback returns, so the callback must not keep the reader.
    /// </summary>
    public delegate void OnRecvCallback(byte bGroup, byte bMsg, PacketReader pReader);
    public delegate void OnErrorCallback(eNetError err);

    /// <summary>
    /// SERVER_OFF is the only code; it is queued for connection failures, failed reads and timeouts
    /// alike.
    /// </summary>
    public enum eNetError
    {
        SERVER_OFF = 0,
    }

    string m_pServerUrl = string.Empty;

    OnRecvCallback m_pRecvCallback = null;
    OnErrorCallback m_pErrorCallback = null;

    /// <summary>
    /// Static, so it applies to every instance; each Send reads it and converts it to milliseconds.
    /// </summary>
    public static int RESPONSE_TIMEOUT_SEC = 30;

    /// <summary>
    /// Used by OnRecv and freed in Release; Update decodes replies with m_pPacketReader instead.
    /// </summary>
    PacketReader m_pReader = new PacketReader();

	// 패킷 풀
    List<Packet> m_tPacketPool = new List<Packet>();
	
	// 현재 사용중인 패킷
    List<Packet> m_tUsingPacket = new List<Packet>();

    /// <summary>
    /// Fully qualified because a global-namespace Queue&lt;T&gt; also exists, and a type in the
    /// enclosing namespace takes precedence over one imported by a using directive.
    /// </summary>
    System.Collections.Generic.Queue<Packet> m_tRecvQueue = new System.Collections.Generic.Queue<Packet>();
    System.Collections.Generic.Queue<eNetError> m_tErrorQueue = new System.Collections.Generic.Queue<eNetError>();

    PacketReader m_pPacketReader = new PacketReader();

    public WebNetwork(string pServerUrl)
    {
        m_pServerUrl = pServerUrl;
    }
    public string GetServerUrl()
    {
        return m_pServerUrl;
    }
    public void SetRecvCallback(OnRecvCallback pCallback)
    {
        m_pRecvCallback = pCallback;
    }
    public void SetErrorCallback(OnErrorCallback pCallback)
    {
        m_pErrorCallback = pCallback;
    }

    /// <summary>
    /// For each in-flight packet, aborts the request, closes the wait handle, releases the buffer
    /// and moves the packet to the pool list.
    /// </summary>
    public virtual void Release()
    {
        if (m_pReader != null)
        {
            m_pReader.Release();
            m_pReader = null;
        }

        for (int i = 0; i < m_tUsingPacket.Count; i++)
        {
            if (m_tUsingPacket[i].m_pReqRef != null)
            {
                m_tUsingPacket[i].m_pReqRef.Abort();
            }
		
            if (m_tUsingPacket[i].m_pAsyncResult != null &&
                m_tUsingPacket[i].m_pAsyncResult.AsyncWaitHandle != null)
            {
                m_tUsingPacket[i].m_pAsyncResult.AsyncWaitHandle.Close();
            }
            m_tUsingPacket[i].Release();
            m_tPacketPool.Add(m_tUsingPacket[i]);
        }
    }

    /// <summary>
    /// Runs on the calling thread and handles at most one queued reply and one queued error per
    /// call, so a burst of replies is spread over several calls.
    /// </summary>
    public virtual void Update(float dt)
    {
        if (m_tRecvQueue.Count > 0)
        {
            Packet pRecvPacket;
            lock (m_tRecvQueue) pRecvPacket = m_tRecvQueue.Dequeue();

            if (null == pRecvPacket)
            {
                Debug.LogError("if(null == pRecvPacket)");
            }

            // The header is read from the reply bytes: a little-endian short size, then the group
            // and message bytes. Example: a reply starting 10 0 3 7 gives size 10, group 3 and
            // message 7, and leaves the reader at offset 4 for the callback.
            m_pPacketReader.Reset();
            m_pPacketReader.SetPacketData(pRecvPacket.GetBuffer().GetData(), pRecvPacket.m_iRecvSize);

            short size = m_pPacketReader.ReadShort();
            byte bGroup = m_pPacketReader.ReadByte();
            byte bMsg = m_pPacketReader.ReadByte();
            Debug.Log("packet size- " + size + ", bGroup- " + bGroup + ", bMsg- " + bMsg);

            if (m_pRecvCallback == null)
            {
                Debug.LogError("if(null == m_pRecvCallback)");
            }
            else
            {
                m_pRecvCallback.Invoke(bGroup, bMsg, m_pPacketReader);
            }

            // The packet goes back to the pool only after the callback, because the reader points
            // into this packet's buffer during the call.
            DeletePacket(pRecvPacket);
        }

        if (m_tErrorQueue.Count > 0)
        {
            lock (m_tErrorQueue) m_tErrorQueue.Dequeue();
            m_pErrorCallback.Invoke(eNetError.SERVER_OFF);
        }
    }

    /// <summary>
    /// Takes the first free packet, creating a 4096-byte one when the pool is empty, and records it
    /// as in use. The pool lock also guards m_tUsingPacket, because NewPacket runs on the caller's
    /// thread and DeletePacket also runs on callback threads.
    /// </summary>
    Packet NewPacket()
    {
        lock (m_tPacketPool)
        {
            if (m_tPacketPool.Count <= 0)
            {
                m_tPacketPool.Add(new Packet(4096));
            }
            Packet p = m_tPacketPool[0];
            m_tPacketPool.RemoveAt(0);
            m_tUsingPacket.Add(p); // 현재 사용중인 패킷
            return p;
        }
    }

    /// <summary>
    /// Clears the packet and moves it from the in-use list back to the pool, under the same lock
    /// NewPacket takes.
    /// </summary>
    void DeletePacket(Packet p)
    {
        if (null == p)
        {
            return;
        }

        p.Reset();
        lock (m_tPacketPool)
        {
            m_tPacketPool.Add(p);
            if (m_tUsingPacket.Contains(p))
            {
                m_tUsingPacket.Remove(p);
            }
        }
    }

    // pData에 group,msg까지 붙여서 보내자.
    public bool Send(byte bGroup, byte bMsg, byte[] pData, int iSize)
    {
        Debug.Log("WebNetwork.SendPush() - check - group=" +
            bGroup + ", bMsg=" + bMsg + ", size=" + iSize);

        // Builds the request as a header of size, group and message, followed by iSize bytes of
        // pData. Example: iSize 6 gives a size field of 10. With iSize 0 only the header goes out,
        // because AddBytes refuses a zero count.
        Packet pPacket = NewPacket();
        Buffer Buff = pPacket.GetBuffer();
        // header 정보 저장 
        short sPacketSize = (short)(Packet.HEADER_BYTE + iSize);
        if (false == Buff.AddShort(sPacketSize))
        {
            Debug.Log("SendPush Fail!");
            return false;
        }
        if (false == Buff.AddByte(bGroup))
        {
            Debug.Log("SendPush Fail!");
            return false;
        }
        if (false == Buff.AddByte(bMsg))
        {
            Debug.Log("SendPush Fail!");
            return false;
        }

        Buff.AddBytes(pData, iSize);

        // URL에 쿼리날리기
        string iurl = m_pServerUrl + "?data=";
        // Each byte becomes a decimal number, separated by commas: bytes 10 0 3 7 give
        // ?data=10,0,3,7.
        byte[] bytes = Buff.GetData();
        for (int i = 0; i < Buff.GetSize(); i++)
        {
            iurl += bytes[i];
            if (i < (Buff.GetSize() - 1))
                iurl += ",";
        }

        WebRequest request = WebRequest.Create(iurl);
        request.Method = "GET";

        // The request is stored before BeginGetResponse so that RespCallback, which may run at
        // once on another thread, can reach EndGetResponse through the packet.
        pPacket.m_pReqRef = request;
        IAsyncResult result = request.BeginGetResponse(new AsyncCallback(RespCallback), pPacket);
        pPacket.m_pAsyncResult = result;

        // Completion signals the wait handle first, so the timeout callback runs only when no
        // response arrives within RESPONSE_TIMEOUT_SEC seconds. A reply that came back before
        // this line has already closed the handle, and nothing is left to time out.
        try
        {
            ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle,
                new WaitOrTimerCallback(TimeoutCallback),
                pPacket,
                RESPONSE_TIMEOUT_SEC * 1000,
                true);
        }
        catch (ObjectDisposedException) { }

        return true;
    }

    /// <summary>
    /// Runs on a thread-pool thread when the response arrives or the request fails. The first read
    /// starts at offset 0 of the packet's buffer, overwriting the request bytes stored there.
    /// </summary>
    private void RespCallback(IAsyncResult pResResult)
    {
        Debug.Log("RespCallback()), is completed- " + pResResult.IsCompleted);

        try
        {
            Packet pPacket = pResResult.AsyncState as Packet;
            WebResponse response = pPacket.m_pReqRef.EndGetResponse(pResResult);
            Stream responseStream = response.GetResponseStream();
            Buffer pBuff = pPacket.GetBuffer();

            pPacket.m_pResStreamRef = responseStream;
            // Reads into the packet buffer until the reply ends; ReadCallBack asks for the rest
            // while more arrives.
            responseStream.BeginRead(pBuff.GetData(), 0, pBuff.GetMaxSize(), new AsyncCallback(ReadCallBack), pPacket);
        }

        catch (System.Exception ex)
        {
            Debug.LogWarning("Not exist server!");
            Debug.LogException(ex);
            Packet pPacket = pResResult.AsyncState as Packet;
            WebRequest request = pPacket.m_pReqRef;
            request.Abort();

            if (pPacket.m_pAsyncResult != null && pPacket.m_pAsyncResult.AsyncWaitHandle != null)
            {
                pPacket.m_pAsyncResult.AsyncWaitHandle.Close();
            }

            DeletePacket(pPacket);
            lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);
        }
    }

    /// <summary>
    /// Each completion adds the bytes read to m_iRecvSize and starts the next read at that offset,
    /// with the remaining capacity as the limit. A read of 0 marks the end: a non-empty reply is
    /// queued for Update, and an empty one goes straight back to the pool. The count is kept in
    /// m_iRecvSize, not in the Buffer's own size, which still holds the request length.
    /// </summary>
    private void ReadCallBack(IAsyncResult asyncResult)
    {
        Debug.Log("ReadCallBack())");

        Packet pPacket = asyncResult.AsyncState as Packet;
        Stream responseStream = pPacket.m_pResStreamRef;
        WebRequest request = pPacket.m_pReqRef;
        IAsyncResult pAsyncResult = pPacket.m_pAsyncResult;
        try
        {
            int read = responseStream.EndRead(asyncResult);
            if (read > 0)
            {
                // A reply may come in several chunks: the next read goes on after this one.
                pPacket.m_iRecvSize += read;
                Buffer pBuff = pPacket.GetBuffer();
                responseStream.BeginRead(pBuff.GetData(), pPacket.m_iRecvSize, pBuff.GetMaxSize() - pPacket.m_iRecvSize, new AsyncCallback(ReadCallBack), pPacket);
                return;
            }
        }
        catch (System.Exception ex)
        {
            // The connection dropped during the read: the packet goes back and the error is
            // reported, as in RespCallback.
            Debug.LogException(ex);
            request.Abort();
            DeletePacket(pPacket);
            lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);
            if (pAsyncResult != null && pAsyncResult.AsyncWaitHandle != null)
            {
                pAsyncResult.AsyncWaitHandle.Close();
            }
            return;
        }

        if (pPacket.m_iRecvSize > 0)
        {
            lock (m_tRecvQueue) m_tRecvQueue.Enqueue(pPacket);
        }

        else // Error. Received 0 bytes
        {
            Debug.Log("Not read data");
            DeletePacket(pPacket);
        }

        responseStream.Close();
        request.GetResponse().Close();

        if (pAsyncResult != null && pAsyncResult.AsyncWaitHandle != null)
        {
            pAsyncResult.AsyncWaitHandle.Close();
        }
    }

    /// <summary>
    /// The registered wait calls this either on timeout or when the handle is signalled; only
    /// timedOut == true acts. The else branch covers a packet whose request reference has been
    /// cleared, as Packet.Reset does, and there the error is queued directly.
    /// </summary>
    void TimeoutCallback(System.Object state, bool timedOut)
    {
        Debug.Log("TimeoutCallback()), timedOut- " + timedOut);
        if (timedOut)
        {
            Packet pPacket = state as Packet;

            // Aborting makes the pending response end in RespCallback's catch block, which queues
            // the error and returns the packet to the pool.
            if (pPacket.m_pReqRef != null)
            {
                pPacket.m_pReqRef.Abort();
                Debug.Log("TimeoutCallback()), request.Abort()");
            }
            else
            {
                if (pPacket.m_pAsyncResult != null && pPacket.m_pAsyncResult.AsyncWaitHandle != null)
                {
                    pPacket.m_pAsyncResult.AsyncWaitHandle.Close();
                }

                lock (m_tErrorQueue) m_tErrorQueue.Enqueue(eNetError.SERVER_OFF);
                DeletePacket(pPacket);
            }
        }
    }

    /// <summary>
    /// Points m_pReader at iSize bytes of pMsg and passes it to the receive callback. Unlike Update
    /// it reads no header, so the callback starts at offset 0; with no callback set, nothing else
    /// happens.
    /// </summary>
    void OnRecv(byte bGroup, byte bMsg, byte[] pMsg, int iSize)
    {
        Debug.Log("OnRecv() group=" + bGroup + ",bMsg=" + bMsg + ", iSize=" + iSize);
        m_pReader.SetPacketData(pMsg, iSize);
        if (m_pRecvCallback != null)
            m_pRecvCallback(bGroup, bMsg, m_pReader);
    }
}
