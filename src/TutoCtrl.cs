/*
 * Runs a tutorial step as a queue of TutoSqCmd commands. Init clears the queue and the TUTO_FLOW
 * save table, then loads the step's table text: from the "Lang" asset bundle in patch mode,
 * otherwise from Resources under the current language folder. CreateSqCmdFrom turns each row into
 * a command. Update is driven once per frame with the elapsed time and works only on the head of
 * the queue: it enters it once, updates it, and when it finishes calls the mOnLeaveCmd hook and
 * Leave, then dequeues it. The class also shows the shared TutoBoxUI message box and moves its
 * arrow. The constructor stores the instance in the static ins, so the last one constructed is the
 * one reached through it.
 */
using System.Collections.Generic;
using UnityEngine;

// tuto 시퀀스를 관리하는 모듈
public class TutoCtrl
{
	public static TutoCtrl ins = null;
	
	public delegate void OnLeaveCmd(TutoSqCmd pCmd);
	/// <summary>
	/// Called with each command that finishes through Update, before that command's own Leave.
	/// </summary>
	public OnLeaveCmd mOnLeaveCmd = null;
	
	private Framework m_pFW = null;
	private System.Collections.Generic.Queue<TutoSqCmd> m_tQueue = new System.Collections.Generic.Queue<TutoSqCmd>();
	
	public TutoCtrl(Framework pFW)
	{
		ins = this;
		m_pFW = pFW;
	}

	public void Init(define.eTutoStep e)
	{
		m_tQueue.Clear();

		// reset first  
		TutoFlowTable pTable = m_pFW.GetSave (global::define.eSave.TUTO_FLOW) as TutoFlowTable;
		// Clearing first keeps rows from an earlier step out of the new sequence.
		pTable.Clear ();

		define.eLanguage eLang = Preference.GetLanguage();
		
		if(m_pFW.m_PatchMode)
		{
			AssetBundle pAB = m_pFW.GetAssetBundle("Lang");
			// The asset name comes from the step's int value, e.g. step 3 gives "tuto_step_3"; in
			// this branch the language is not part of the name. On a failed read the queue stays
			// empty.
			TextAsset pTA = pAB.LoadAsset("tuto_step_" + (int)e) as TextAsset;
			if(!pTable.ReadFromText(pTA.text))
			{
				Debug.LogError("if(!pTable.ReadFromText(pTA.text)) - tuto_step_" + (int)e);
				return;
			}
		}
		else
		{
			string tLangFolder = global::define.GetDirectoryName(eLang);
			if(!pTable.ReadFromResources("Text/Lang/" + tLangFolder + "/tuto_step_" + (int)e))
			{
				return;
			}
		}
		
		// Commands are enqueued in table order, so the queue runs the rows in file order.
		for(int i = 0; i < pTable.GetCount(); ++i)
		{
			
			TutoFlowTable.Tag pTag = pTable.Get (i);
			TutoSqCmd pCmd = CreateSqCmdFrom (pTag);
			Add (pCmd);
		}
	}
	
	public Framework GetFramework()
	{
		return m_pFW;
	}
	
	public bool IsExcuting()
	{
		return m_tQueue.Count > 0 ? true : false;
	}
	
	public void Add (TutoSqCmd p)
	{
		m_tQueue.Enqueue (p);
	}
	
	/// <summary>
	/// Every remaining command gets Leave, even one that never entered, but mOnLeaveCmd is not
	/// called here.
	/// </summary>
	public void Removes()
	{
		while(m_tQueue.Count > 0)
		{
			TutoSqCmd pCmd = m_tQueue.Peek();
			pCmd.Leave();
			m_tQueue.Dequeue ();
		}
	}
	
	public void Update(float dt)
	{
		// At most one command finishes per frame; the next one is entered on the following Update
		// call.
		if(m_tQueue.Count > 0)
		{
			TutoSqCmd pCmd = m_tQueue.Peek();
			if(!pCmd.IsCalledEnter())
			{
				pCmd.Enter();
				// The flag is set after Enter so that the call made every frame enters each
				// command only once.
				pCmd.SetCalledEnter(true);
			}
			
			pCmd.Update(dt);
			
			if(pCmd.IsFinish())
			{
				if(mOnLeaveCmd != null)
				{
					mOnLeaveCmd.Invoke (pCmd);
				}

				pCmd.Leave();
				
				m_tQueue.Dequeue ();
			}
		}
		
	}
	
	/// <summary>
	/// Tag types are matched exactly with GetType, so a subclass of a tag type matches no branch.
	/// An unmatched tag gives null. The callback is passed to the new command and runs when it
	/// leaves.
	/// </summary>
	public TutoSqCmd CreateSqCmdFrom(TutoFlowTable.Tag pTag, TutoSqCmd.OnLeaveCallback pCallback = null)
	{
		if(typeof(TutoFlowTable.WaitTag) == pTag.GetType ())
		{
			TutoFlowTable.WaitTag pInfo = pTag as TutoFlowTable.WaitTag;
			UICmd pUI = null;
			BtnInputCmd pBtnInput = null;
			TargetActiveCmd pTargetActive = null;
			LabelTextCountCmd pLabelTextCount = null;
			// Child commands of a wait are built recursively but not queued; the WaitCmd drives
			// them. Each one stays null if its tag is missing, or if the built command is not the
			// expected type.
			if(pInfo.ui != null)
			{
				pUI = CreateSqCmdFrom(pInfo.ui) as UICmd;
			}
			if(pInfo.btnInput != null)
			{
				pBtnInput = CreateSqCmdFrom (pInfo.btnInput) as BtnInputCmd;
			}
			if(pInfo.targetActive != null)
			{
				pTargetActive = CreateSqCmdFrom (pInfo.targetActive) as TargetActiveCmd;
			}
			if(pInfo.lableTextCount != null)
			{
				pLabelTextCount = CreateSqCmdFrom (pInfo.lableTextCount) as LabelTextCountCmd;
			}
			WaitCmd pCmd = new WaitCmd(this, pInfo, pInfo.sec, pUI, pBtnInput, pTargetActive, pLabelTextCount, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.EnableBtnsTag) == pTag.GetType ())
		{
			TutoFlowTable.EnableBtnsTag pInfo = pTag as TutoFlowTable.EnableBtnsTag;
			EnableBtnsCmd pCmd = new EnableBtnsCmd(this, pInfo, pInfo.enable, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.EnableBtnTag) == pTag.GetType ())
		{
			TutoFlowTable.EnableBtnTag pInfo = pTag as TutoFlowTable.EnableBtnTag;
			EnableBtnCmd pCmd = new EnableBtnCmd(this, pInfo, pInfo.enable, pInfo.pos, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.BtnInputTag) == pTag.GetType ())
		{
			TutoFlowTable.BtnInputTag pInfo = pTag as TutoFlowTable.BtnInputTag;
			BtnInputCmd pCmd = new BtnInputCmd(this, pInfo, pInfo.pos, pInfo.input, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.ArrowTag) == pTag.GetType ())
		{
			TutoFlowTable.ArrowTag pInfo = pTag as TutoFlowTable.ArrowTag;
			ArrowCmd pCmd = new ArrowCmd(this, pInfo, pInfo.pos, pInfo.dir, pInfo.show, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.UITag) == pTag.GetType ())
		{
			TutoFlowTable.UITag pInfo = pTag as TutoFlowTable.UITag;
			UICmd pCmd = new UICmd(this, pInfo, pInfo.id, pInfo.code, pInfo.show, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.TargetActiveTag) == pTag.GetType ())
		{
			TutoFlowTable.TargetActiveTag pInfo = pTag as TutoFlowTable.TargetActiveTag;
			TargetActiveCmd pCmd = new TargetActiveCmd(this, pInfo, pInfo.pos, pInfo.active, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.LabelTextCountTag) == pTag.GetType ())
		{
			TutoFlowTable.LabelTextCountTag pInfo = pTag as TutoFlowTable.LabelTextCountTag;
			LabelTextCountCmd pCmd = new LabelTextCountCmd(this, pInfo, pInfo.pos, pInfo.limit, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.CallTag) == pTag.GetType ())
		{
			TutoFlowTable.CallTag pInfo = pTag as TutoFlowTable.CallTag;
			CallCmd pCmd = new CallCmd(this, pInfo, pCallback);
			return pCmd;
		}
		else if(typeof(TutoFlowTable.ExitTag) == pTag.GetType ())
		{
			TutoFlowTable.ExitTag pInfo = pTag as TutoFlowTable.ExitTag;
			ExitCmd pCmd = new ExitCmd(this, pInfo, pCallback);
			return pCmd;
		}
		return null;
	}
	
	public void ShowTutoBox(int iCode)
	{
		// Resets the box and shows it without the next button. Two callbacks are then queued on
		// the framework's delay sequence: the first sets the message and queues the second, which
		// reveals the button, so the button always follows the message.
		User pUser = m_pFW.GetMy ();
		TutoBoxUI pUI = UiMgr.ins.Get(eUI.TutoBoxUI) as TutoBoxUI;
		pUI.ResetContents();
		pUI.UpdateContents();
		pUI.SetVisible(true);
		pUI.ShowNextBtn(false);
		
		TutoDescTable pTable = (m_pFW.GetSave (define.eSave.TUTO_DESC)) as TutoDescTable;
		TutoDescTable.Profile pProfile = pTable.GetProfile(iCode);
		
		DelaySequence pDelaySeq = m_pFW.GetDelaySequence ();
		pDelaySeq.Add (0, 0.5f, null, null, delegate {
			// A sex value of 0 selects the female text; every other value selects the male text.
			if((int)pUser.GetSex () == 0)
			{
				pUI.SetMsg(pProfile.desc_female);
			}
			else
			{
				pUI.SetMsg(pProfile.desc_male);
			}
			pUI.SetVisibleMsg (true);
			pDelaySeq.Add (0, 0.5f, null, null, delegate {
				pUI.ShowNextBtn (true);
			});
		});
	}
	
	public void HideTutoBox()
	{
		UiMgr.ins.SetVisible(eUI.TutoBoxUI, false);
	}
	
	public bool IsShowTutoBox()
	{
		return UiMgr.ins.IsVisible (eUI.TutoBoxUI);
	}
	
	public void ShowArrow(GameObject pTarget, int iDir)
	{
		TutoBoxUI pUI = UiMgr.ins.Get(eUI.TutoBoxUI) as TutoBoxUI;
		GameObject pArrow = pUI.GetArrow();
		
		pArrow.SetActive(true);
		
		// Directions 0 to 3 each switch on one of the four child arrows; any other value leaves
		// the children as they were.
		switch(iDir)
		{
		case 0:
			Find.FindChildObject(pArrow, "LRArrow").SetActive(true);
			Find.FindChildObject(pArrow, "RLArrow").SetActive(false);
			Find.FindChildObject(pArrow, "TBArrow").SetActive(false);
			Find.FindChildObject(pArrow, "BTArrow").SetActive(false);
			break;
		case 1:
			Find.FindChildObject(pArrow, "LRArrow").SetActive(false);
			Find.FindChildObject(pArrow, "RLArrow").SetActive(true);
			Find.FindChildObject(pArrow, "TBArrow").SetActive(false);
			Find.FindChildObject(pArrow, "BTArrow").SetActive(false);
			break;
		case 2:
			Find.FindChildObject(pArrow, "LRArrow").SetActive(false);
			Find.FindChildObject(pArrow, "RLArrow").SetActive(false);
			Find.FindChildObject(pArrow, "TBArrow").SetActive(true);
			Find.FindChildObject(pArrow, "BTArrow").SetActive(false);
			break;
		case 3:
			Find.FindChildObject(pArrow, "LRArrow").SetActive(false);
			Find.FindChildObject(pArrow, "RLArrow").SetActive(false);
			Find.FindChildObject(pArrow, "TBArrow").SetActive(false);
			Find.FindChildObject(pArrow, "BTArrow").SetActive(true);
			break;
		}
		
		// The arrow is parented to the target at its origin; HideArrow moves it back under the
		// box.
		pArrow.transform.parent = pTarget.transform;
		pArrow.transform.localPosition = Vector3.zero;
	}
	
	public void HideArrow()
	{
		TutoBoxUI pUI = UiMgr.ins.Get(eUI.TutoBoxUI) as TutoBoxUI;
		GameObject pArrow = pUI.GetArrow();
		
		// Changing the parent keeps the world transform, so the local values are reset to undo
		// what the target's transform left behind.
		pArrow.transform.parent = pUI.gameObject.transform;
		pArrow.transform.localPosition = Vector3.zero;
		pArrow.transform.localScale = Vector3.one;
		pArrow.transform.localRotation = Quaternion.identity;
		
		pArrow.SetActive (false);
	}
}
