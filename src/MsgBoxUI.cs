/*
 * General message box with four button layouts, reached through the static ins set in Init.
 * Callers pick a layout with SetBtnType, set the text and callbacks, then call UpdateContents.
 * UpdateContents hides every button and the input field, then shows only the group for that
 * layout. A click on any OK button runs the single OK callback, and a click on any Cancel button
 * runs the single Cancel callback; OnClick never hides the box itself.
 */
using UnityEngine;

public class MsgBoxUI : UI
{
	/// <summary>
	/// Each value maps to one child group found in Init: OK to "One", OK_AND_CANCEL to "Two",
	/// INPUT_TEXT_AND_OK to "Three" and OK_AND_CANCEL_BTN_TEXT to "Four".
	/// </summary>
	public enum eBtnType
	{
		OK,
		OK_AND_CANCEL,
	    INPUT_TEXT_AND_OK,
		OK_AND_CANCEL_BTN_TEXT,
		NUM_OF_BTNTYPE
	};
	public delegate void Callback_OnClick();

	/// <summary>
	/// Starts at NUM_OF_BTNTYPE, which no case in UpdateContents matches, so the box shows no
	/// buttons until SetBtnType is called.
	/// </summary>
	private eBtnType		m_eBtnType = eBtnType.NUM_OF_BTNTYPE;
	private UILabel			m_pMsg;
	/// <summary>
	/// Holds the message color saved by SetTextColorWhite so that ResetColor can put it back.
	/// </summary>
	private UnityEngine.Color tmp_color;
	/// <summary>
	/// Shared by all four OK buttons; while it is null, an OK click does nothing.
	/// </summary>
	private Callback_OnClick	m_pCallback_OkBtn;
	private Callback_OnClick	m_pCallback_CancelBtn;
	private UIInput				m_pIDInput;
	private GameObject		m_pOkBtn1;
	private GameObject		m_pOkBtn2;
	private GameObject		m_pCancelBtn2;
	private GameObject		m_pOkBtn3;
	private GameObject		m_pCancelBtn3;
	private GameObject		m_pOkBtn4;
	private GameObject		m_pCancelBtn4;
	private UILabel			m_pBtnTitle;


	/// <summary>
	/// Set to the last MsgBoxUI that ran Init; callers reach the box through it.
	/// </summary>
	public static MsgBoxUI	ins;

	/// <summary>
	/// Finds each layout group by name, then the buttons inside it; the "Four" group also holds the
	/// Title label that SetBtnTitleText writes.
	/// </summary>
	public	override void Init ()									{ ins = this; base.Init(); 
		                                                                  GameObject pTwo; 
                                                                          GameObject pThree; 
	                                                                      GameObject pOneBtn;
	                                                                      GameObject pFour;
		                                                                
																		  pOneBtn = Find.FindChildObject(gameObject, "One");
                                                                          pTwo = Find.FindChildObject(gameObject, "Two"); 
																          pThree = Find.FindChildObject(gameObject, "Three"); 
	                                                                      pFour = Find.FindChildObject(gameObject, "Four");
	
	
		                                                                  m_pOkBtn1 = Find.FindChildObject(pOneBtn, "OkBtn"); 

                                                                          m_pOkBtn2 = Find.FindChildObject(pTwo, "OkBtn"); 
																          m_pCancelBtn2 = Find.FindChildObject(pTwo, "CancelBtn");

																		  m_pOkBtn3 = Find.FindChildObject(pThree, "OkBtn"); 
																		  m_pCancelBtn3 = Find.FindChildObject(pThree, "CancelBtn");
	                                                                
	                                                                      m_pOkBtn4 = Find.FindChildObject(pFour, "OkBtn");
	                                                                      m_pCancelBtn4 = Find.FindChildObject(pFour, "CancelBtn");
	                                                                      m_pBtnTitle = Find.FindChildComponentLabel(pFour, "Title");

																	      m_pMsg = Find.FindChildComponentLabel(gameObject, "Msg");
	                                                                      m_pIDInput = Find.FindChildComponentInput(gameObject, "IdInput");
																		}
	/// <summary>
	/// Clears both callbacks, so a caller that resets the box must register its callbacks again
	/// afterwards.
	/// </summary>
	public 	override void ResetContents () 					{ m_pCallback_OkBtn = null; 
																  m_pCallback_CancelBtn = null; 
																  m_pMsg.text = string.Empty;
	                                                              m_pIDInput.value = string.Empty;
																		}
	
	/** Seter를 통하여 Callback함수를 등록해주어야 한다. */
	public 	void				SetBtnType(eBtnType e)				{ m_eBtnType = e; }
	public 	eBtnType			GetBtnType()						{ return m_eBtnType; }
	public 	void				SetMsg(string pMsg)					{ m_pMsg.text = pMsg; }
	public 	string				GetMsg()							{ return m_pMsg.text; }
	/// <summary>
	/// Call it once before ResetColor, because a second call saves white over the first saved
	/// color.
	/// </summary>
	public  void				SetTextColorWhite()					{ tmp_color = m_pMsg.color; m_pMsg.color = UnityEngine.Color.white; }
	/// <summary>
	/// Only the "Four" layout holds this label, so the text is seen only with
	/// OK_AND_CANCEL_BTN_TEXT.
	/// </summary>
	public  void				SetBtnTitleText(string tText)        {m_pBtnTitle.text = tText; }
	public  void				ResetColor()							{ m_pMsg.color = tmp_color; }
	
	public 	void				SetCallback_OkClick(Callback_OnClick pCallback){ m_pCallback_OkBtn = pCallback; }
	public 	void				SetCallback_CancelClick(Callback_OnClick pCallback){ m_pCallback_CancelBtn = pCallback; }
	
	protected 	override void	OnUpdate (float dt)									{}
	/// <summary>
	/// Hiding every button first means switching layouts never leaves buttons from the previous
	/// type showing.
	/// </summary>
	public 	override void		UpdateContents ()					{ base.UpdateContents();
																	  m_pOkBtn1.SetActive(false);
	                                                                  m_pOkBtn2.SetActive(false); m_pCancelBtn2.SetActive(false);
																	  m_pOkBtn3.SetActive(false); m_pCancelBtn3.SetActive(false);
	                                                                  m_pIDInput.gameObject.SetActive(false);
	                                                                  m_pOkBtn4.SetActive(false); m_pCancelBtn4.SetActive(false);
	
	                                                                  switch(m_eBtnType)
																	  {
																	  case eBtnType.OK:						m_pOkBtn1.SetActive(true); break;
																	  case eBtnType.OK_AND_CANCEL:			m_pOkBtn2.SetActive(true);
	                                                                                                      m_pCancelBtn2.SetActive(true); break;
	                                                                  // The input field is emptied each time this layout
	                                                                  // is shown, and this layout also shows a Cancel
	                                                                  // button.
	                                                                  case eBtnType.INPUT_TEXT_AND_OK:		m_pIDInput.value = string.Empty;
																								          m_pOkBtn3.SetActive(true);
	                                                                                                      m_pCancelBtn3.SetActive(true);
																								          m_pIDInput.gameObject.SetActive(true);	
																										  break;
	                                                                  case eBtnType.OK_AND_CANCEL_BTN_TEXT: m_pOkBtn4.SetActive(true);
	                                                                                                      m_pCancelBtn4.SetActive(true); break;
																	  }
																	}
	/// <summary>
	/// Buttons are matched by reference against the stored objects; because the layouts share the
	/// two callbacks, which layout was clicked is not passed on.
	/// </summary>
	public 	override void		OnClick (GameObject over)			{ if(over == m_pOkBtn1) { if(null != m_pCallback_OkBtn) m_pCallback_OkBtn(); }
	                                                                  else if(over == m_pOkBtn2) { if(null != m_pCallback_OkBtn) m_pCallback_OkBtn(); }
																	  else if(over == m_pOkBtn3) { if(null != m_pCallback_OkBtn) m_pCallback_OkBtn(); }
	                                                                  else if(over == m_pOkBtn4) { if(null != m_pCallback_OkBtn) m_pCallback_OkBtn(); } 
																	  else if(over == m_pCancelBtn2) { if(null != m_pCallback_CancelBtn) m_pCallback_CancelBtn(); }
																	  else if(over == m_pCancelBtn3) { if(null != m_pCallback_CancelBtn) m_pCallback_CancelBtn(); }
	                                                                  else if(over == m_pCancelBtn4) { if(null != m_pCallback_CancelBtn) m_pCallback_CancelBtn(); } }

	/// <summary>
	/// Enables the child UITransformAnimation each time the box is shown.
	/// </summary>
	protected override void OnVisible (bool Is)					    { if(true == Is) { UITransformAnimation transformAni = gameObject.GetComponentInChildren<UITransformAnimation>(); transformAni.enabled = true;  } } 
	
	/// <summary>
	/// Reads the input field's current value, which ResetContents empties and which is also emptied
	/// when the input layout is shown.
	/// </summary>
	public 	string					GetInputText()              { return (string)m_pIDInput.value; }
}
