/*
 * Generic alert box with two button layouts: a single OK, or an OK plus a Cancel. Callers set the
 * message, the button type and the callbacks, then call UpdateContents, which shows only the
 * buttons of the chosen layout. A click only runs the stored callback, so closing the box is left
 * to that callback.
 */
using UnityEngine;


public class AlertMsgBoxUI : UI 
{
        //
        // 콜백 함수 정의.
        //
		public delegate void Callback_OnClick();


        public enum eBtnType : int
        {
		        OK				                        = 0,// OK
		        OK_AND_CANCEL			                ,	// OK, CANCEL
		        NUM_OF_BTNTYPE			                ,
        };
	

    /********************************************************************************
					UI 객체
     ********************************************************************************/
        GameObject			                    m_pOkBtn1       = null;
        GameObject			                    m_pOkBtn2	    = null;
        GameObject			                    m_pCancelBtn2   = null;

        UILabel				                    m_pMsg		= null;	// 메시지

        /// <summary>
        /// Defaulting to NUM_OF_BTNTYPE means UpdateContents shows no buttons until SetBtnType has
        /// been called.
        /// </summary>
        eBtnType                                m_eBtnType      = eBtnType.NUM_OF_BTNTYPE;
        Callback_OnClick		                m_pCallback_OkBtn	    = null;
        Callback_OnClick		                m_pCallback_CancelBtn	= null;

        public override void Init()
        {
	        base.Init();
	
	        GameObject pObject;
	        // The "One" and "Two" groups each hold their own OkBtn, so the same child name is
	        // looked up under different parents.
	        pObject         = Find.FindChildObject(gameObject, "One");
	        m_pOkBtn1       = Find.FindChildObject(pObject, "OkBtn");
	
	        pObject         = Find.FindChildObject(gameObject, "Two");
	        m_pOkBtn2       = Find.FindChildObject(pObject, "OkBtn");
	        m_pCancelBtn2   = Find.FindChildObject(pObject, "CancelBtn");
	
	        m_pMsg = Find.FindChildComponentLabel(gameObject, "Msg");
        }
        
        public override void ResetContents()
        {
        	// Clearing the callbacks keeps a reused box from running an earlier caller's action.
        	// The button type is left as it was.
        	m_pCallback_OkBtn = null;
        	m_pCallback_CancelBtn = null;
        	m_pMsg.text = string.Empty;
        }
        
	    /// <summary>
	    /// Takes effect only when UpdateContents next runs.
	    /// </summary>
	    public void SetBtnType(eBtnType e)
	    {
	        m_eBtnType = e;
	    }
	    public eBtnType GetBtnType()
	    {
	        return m_eBtnType;
	    }
        public void SetMsg(string pMsg)
        {
	        m_pMsg.text = pMsg;
        }
        public string GetMsg()
        {
	        return m_pMsg.text;
        }
        public void SetCallback_OkClick(Callback_OnClick pCallback)
        {
	        m_pCallback_OkBtn = pCallback;
        }
        public void SetCallback_CancelClick(Callback_OnClick pCallback)
        {
	        m_pCallback_CancelBtn = pCallback;
        }

        protected override void OnUpdate(float dt)
        {

        }
        
        public override void UpdateContents()
        {
        	base.UpdateContents();
        	
	        // All three are hidden first, so switching from OK_AND_CANCEL to OK leaves no stale
	        // Cancel button showing.
	        m_pOkBtn1.SetActive(false);
            m_pOkBtn2.SetActive(false);
            m_pCancelBtn2.SetActive(false);
            
	        switch (m_eBtnType)
	        {
	        case eBtnType.OK:
		        m_pOkBtn1.SetActive(true);
		        break;
	        case eBtnType.OK_AND_CANCEL:
		        m_pOkBtn2.SetActive(true);
                m_pCancelBtn2.SetActive(true);
		        break;
	        }
        }

        public override void OnClick(GameObject over)
        {
	        // Both OK buttons run the same callback. A null callback makes the click do nothing.
	        if (over == m_pOkBtn1)
	        {
	            if(m_pCallback_OkBtn != null)
	                m_pCallback_OkBtn();
	            
	        }
	        else if (over == m_pOkBtn2)
	        {
	            if (m_pCallback_OkBtn != null)
	                m_pCallback_OkBtn();
	        }
	        else if (over == m_pCancelBtn2)
	        {
                if(m_pCallback_CancelBtn != null)
	                m_pCallback_CancelBtn();
	        }
        }

        protected override void OnVisible(bool Is)
        {
        	// Enables the first UITransformAnimation found under the box each time it is shown.
        	// Hiding the box leaves that component as it is.
        	if(Is)
	        {
                UITransformAnimation	pAni;
                pAni = gameObject.GetComponentInChildren<UITransformAnimation>();
                pAni.enabled = true;
	        }
        }
}
