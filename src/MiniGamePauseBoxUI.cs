/*
 * Pause dialog for the run mini game with a nested stop-confirmation popup. Clicks are read by
 * whether the popup is open. When it is closed, Stop opens it and Continue resumes the stage. When
 * it is open, Quit closes this box and shows the result screen, and Cancel closes the popup.
 */
using UnityEngine;

public class MiniGamePauseBoxUI : UI {
	private GameObject	m_pContinueBtn;
	private GameObject	m_pStopBtn;
	private GameObject  m_pStopPOPUP;
	private	GameObject  m_pQuitBtn;
	private	GameObject  m_pCancelBtn;

	public int			iScore;
	public int			iCoin;
	public int			iDogid;

	public override void Init ()
	{
		base.Init();
		m_pContinueBtn 	= Find.FindChildObject(gameObject, "ContinueBtn");
		m_pStopBtn	   	= Find.FindChildObject(gameObject, "StopBtn");
		m_pStopPOPUP    = Find.FindChildObject(gameObject, "StopPopUp");
		m_pQuitBtn		= Find.FindChildObject(m_pStopPOPUP, "QuitBtn");
		m_pCancelBtn	= Find.FindChildObject(m_pStopPOPUP, "CancelBtn");

		// The popup starts hidden, and UpdateContents hides it again each time so the box reopens
		// at its first level.
		m_pStopPOPUP.SetActive(false);
	}
	public override void ResetContents ()
	{
		
	}
	protected override void OnUpdate (float dt)
	{
		
	}
	public override void UpdateContents ()
	{
		m_pStopPOPUP.SetActive(false);
		base.UpdateContents();
	}

	public override void OnClick (GameObject over)
	{
		if(!m_pStopPOPUP.activeSelf) {
			if(m_pStopBtn == over)
			{
				m_pStopPOPUP.SetActive(true);
			}
			else if(m_pContinueBtn == over)
			{
				RunGameStageUI uiStage = UiMgr.ins.Get (eUI.RunGameStageUI) as RunGameStageUI;
				// Resumes the stage and unlocks its back key before this box hides.
				uiStage.restart();
				uiStage.UnlockBackKey();

				SetVisible(false);
			}
		}
		else
		{	
			if(m_pQuitBtn == over) 
			{
				SetVisible(false);
				RunGameResultUI uiResult = UiMgr.ins.Get(eUI.RunGameResultUI) as RunGameResultUI;

				// The result UI is updated, then given its score, and only then shown.
				uiResult.UpdateContents();
				uiResult.SetScore();
				uiResult.SetVisible(true);
			}
			else if(m_pCancelBtn == over)
			{
				m_pStopPOPUP.SetActive (false);
			}
		}
	}
	protected override void OnVisible (bool Is)
	{
		if(Is)
		{
			UITransformAnimation transformAni = gameObject.GetComponentInChildren<UITransformAnimation>();
			transformAni.enabled = true;
		}
	}
}
