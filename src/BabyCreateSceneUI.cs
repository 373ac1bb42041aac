/*
 * Drives the baby-creation screen, where the player enters a baby name, picks a sex and a
 * constellation, and sends the result to the server. Init must run first because it fills every
 * reference the other methods use. Choices are kept in m_eCurrSex and m_iSelectConstellIndex, and
 * UpdateContents turns them into labels and focus markers. The create button starts a nickname
 * duplicate check. A successful reply opens a confirm popup, and OnConfirmPopupClose then sends
 * the create request. When OnRecv gets a successful creation reply, it either shows a toast during
 * the tutorial or calls ChangeNextScene, which queues the fade and the switch to the living-room
 * and notice screens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BabyCreateSceneUI : UI {
  private const float MAX_STAT = 20;

  private UIInput m_pNameInput;
  private GameObject m_pCreateBtn;
  private GameObject m_pMaleBtn, m_pFemaleBtn;

  /// <summary>
  /// One entry per constellation button found under the scroll view; a list index i stands for the
  /// child named "e_" + (i + 1).
  /// </summary>
  private List<Elem> m_tConstellBtn = new List<Elem>();

  /// <summary>
  /// -1 means no constellation is chosen; otherwise it is an index into m_tConstellBtn and is also
  /// passed to GetProfile and sent as the constellation code.
  /// </summary>
  private int m_iSelectConstellIndex = -1;

  private UILabel m_pConstell;
  private UILabel m_pBirth;
  private UILabel m_pSex;
  private UILabel m_pBabyName;
  /// <summary>
  /// NUM_OF_SEX marks that no sex has been chosen yet; OnClick refuses to send while it holds this
  /// value.
  /// </summary>
  private define.eSex m_eCurrSex = define.eSex.NUM_OF_SEX;

  private GameObject m_pScrollView;
  private GameObject m_pDescScrollView;
  private UILabel m_pConstellDesc;

  /// <summary>
  /// Both scroll values are captured in Init so ResetContents can scroll the list back to its
  /// start; an NGUI panel scrolls by moving its transform and shifting clipOffset, so the two must
  /// be restored together.
  /// </summary>
  private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
  private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

  private class Elem {
    public GameObject m_pContainer;
    public GameObject m_pFocus;
  }

  public override void Init() {
    base.Init();

    m_pNameInput = Find.FindChildComponentInput(gameObject, "NameInput");
    m_pCreateBtn = Find.FindChildObject(gameObject, "CreateBtn");

    m_pScrollView = Find.FindChildObject(gameObject, "ScrollView");
    m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
    m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;
      
    m_pDescScrollView = Find.FindChildObject(gameObject, "DescScrollView");
    m_pConstellDesc = Find.FindChildComponentLabel(m_pDescScrollView, "Desc");
    m_pConstellDesc.text = string.Empty;

    // Buttons are probed as e_1, e_2, ... and the loop stops at the first missing name, so a gap
    // such as e_1, e_2, e_4 yields only two entries.
    for(int i=1;;i++) {
      GameObject pE = Find.FindChildObject(m_pScrollView, "e_" + i);
      if(null == pE) break;
      Elem pInfo = new Elem();
      pInfo.m_pContainer = pE;
      pInfo.m_pFocus = Find.FindChildObject(pE, "Focus");      
      m_tConstellBtn.Add(pInfo);
    }

    m_pMaleBtn = Find.FindChildObject(gameObject, "MaleBtn");
    m_pFemaleBtn = Find.FindChildObject(gameObject, "FemaleBtn");

    m_pConstell = Find.FindChildComponentLabel(gameObject, "Constell");
    m_pBirth = Find.FindChildComponentLabel(gameObject, "Birth");
    m_pSex = Find.FindChildComponentLabel(gameObject, "Sex");
    m_pBabyName = Find.FindChildComponentLabel(gameObject, "BabyName");
  }

  public override void ResetContents() {
    // Clears only the constellation choice and its description; the chosen sex and the typed name
    // are left as they are.
    m_iSelectConstellIndex = -1;
    m_pConstellDesc.text = string.Empty;
    m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
    m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;
  }

  protected override void OnUpdate(float dt) { }

  /// <summary>
  /// Reused split buffer for the "_"-separated dates in UpdateContents.
  /// </summary>
  List<string> m_tToken = new List<string>();
  public override void UpdateContents() {
    base.UpdateContents();

    Text pText = m_pFW.GetText();

    // With no constellation chosen, only the description is blanked; the birth and constellation
    // labels keep whatever they last showed.
    if(-1 == m_iSelectConstellIndex) {
      m_pConstellDesc.text = string.Empty;
    } else {
      ConstellTable pTable = (ConstellTable)(m_pFW.GetSave(define.eSave.CONSTELLATION));
      ConstellTable.Profile pProfile = pTable.GetProfile(m_iSelectConstellIndex);
      // A constellation chosen before any sex gives an empty description until MALE or FEMALE is
      // picked.
      switch(m_eCurrSex) {
      case define.eSex.MALE:   m_pConstellDesc.text = pProfile.desc_male; break;
      case define.eSex.FEMALE: m_pConstellDesc.text = pProfile.desc_female; break;
      default:                m_pConstellDesc.text = string.Empty; break;
      }    
      // Scrolls the description back to its top after the text changes.
      m_pDescScrollView.GetComponent<UIScrollView>().ResetPosition();

      // The buffer is cleared before each split so that indices 0 and 1 hold the month and day of
      // the date being read now.
      m_tToken.Clear();
      Func.GetTokens(pProfile.start_date, "_", m_tToken);
      // int.Parse drops leading zeros: a start_date of "03_21" gives "3" + MONTH + "21" + DAY, and
      // the end date is appended after " ~ " in the same way.
      string pDate = int.Parse(m_tToken[0]).ToString() + pText.m_Text.MONTH + int.Parse(m_tToken[1]).ToString() + pText.m_Text.DAY;
      pDate += " ~ ";
      m_tToken.Clear();
      Func.GetTokens(pProfile.end_date, "_", m_tToken);
      pDate += int.Parse(m_tToken[0]).ToString() + pText.m_Text.MONTH + int.Parse(m_tToken[1]).ToString() + pText.m_Text.DAY;
      m_pBirth.text = pDate;

      m_pConstell.text = pProfile.name;   
    }

    switch(m_eCurrSex) {
    case define.eSex.MALE: m_pSex.text = pText.m_Text.MALE; break;
    case define.eSex.FEMALE: m_pSex.text = pText.m_Text.FEMALE; break;
    default: m_pSex.text = string.Empty; break;
    }

    // Focus is shown only on the chosen button, and SetActive is called only when the state
    // actually changes; an index of -1 turns every focus marker off.
    for(int i=0;i<m_tConstellBtn.Count;i++) {
      Elem pE = m_tConstellBtn[i];
      if(i == m_iSelectConstellIndex) {
        if(false == pE.m_pFocus.activeSelf)         pE.m_pFocus.SetActive(true);
      } else {
        if(true == pE.m_pFocus.activeSelf)         pE.m_pFocus.SetActive(false);
      }
    }
  }

  private void OnConfirmPopupClose(bool bOk) {
    Text pText = m_pFW.GetText();

    string pId = Preference.GetAccountId();
    string pPw = Preference.GetAccountPw();

    // This check runs before bOk is read, so empty stored credentials quit the application even
    // when the popup was cancelled.
    if(0 >= pId.Length || 0 >= pPw.Length) {
      m_pFW.PopMsgBox("if(pId.Length <= 0 || pPw.Length <= 0)", MsgBoxUI.eBtnType.OK,
        delegate() {
          Application.Quit();
        },
        null
      );
      return;
    }

    // The name is trimmed here as in OnClick, so surrounding spaces never reach the server.
    string pName = m_pNameInput.value.Trim();
    if(bOk) {
      WebNetExtend pWeb = m_pFW.GetWebNet();

      req_create_baby_u_s pSend = req_create_baby_u_s.GetInstance();
      pSend.m_pAccount = pId;
      pSend.m_pPassword = pPw;
      pSend.m_iConstellCode = m_iSelectConstellIndex;
      pSend.m_pBabyName = pName;
      pSend.m_iBabySex = (int)m_eCurrSex;

      User pMy = m_pFW.GetMy();
      // The player nickname is the baby name followed by DADDY when the player's sex is MALE; any
      // other value gets MAM.
      if((int)define.eSex.MALE == (int)pMy.GetSex()) pSend.m_pPlayerNickName = pName + " " + pText.m_Text.DADDY;
      else pSend.m_pPlayerNickName = pName + " " + pText.m_Text.MAM;

      pWeb.Send_req_create_baby_u_s(pSend);
      // The create button stays disabled until OnRecv handles the creation reply and enables it
      // again.
      m_pCreateBtn.GetComponent<UIButton>().isEnabled = false; 
      UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
    }
  }

  public override void OnClick(GameObject over) {
    if(over == m_pCreateBtn) {
      WebNetExtend pWeb = m_pFW.GetWebNet();

      req_nickname_duplication_check_u_s pSend = req_nickname_duplication_check_u_s.GetInstance();

      Text pText = m_pFW.GetText();

      string pName = m_pNameInput.value.Trim();
      
      // Checks run in a fixed order: name length, the reserved DADDY/MAM words, sex, then
      // constellation. The first failure shows a message box whose OK only hides it, and nothing
      // is sent.
      if(define.MIN_BABY_NICKNAME_LEN > pName.Length || define.MAX_BABY_NICKNAME_LEN < pName.Length) {      
        m_pFW.PopMsgBox(pText.m_Text.INVALID_BABYNAME, MsgBoxUI.eBtnType.OK,
          delegate() {
            MsgBoxUI.ins.SetVisible(false);
          },
          null
        );
        return;
      }
      if((0 == pName.CompareTo(pText.m_Text.DADDY)) || (0 == pName.CompareTo(pText.m_Text.MAM))) {      
        m_pFW.PopMsgBox(pText.m_Text.INVALID_NAME, MsgBoxUI.eBtnType.OK,
          delegate() {
            MsgBoxUI.ins.SetVisible(false);
          },
          null
        );
        return;
      }

      if(define.eSex.NUM_OF_SEX == m_eCurrSex) {
        m_pFW.PopMsgBox(pText.m_Text.SELECT_BABY_SEX, MsgBoxUI.eBtnType.OK,
          delegate() {
            MsgBoxUI.ins.SetVisible(false);
          },
          null
        );
        return;
      }
      
      if(-1 == m_iSelectConstellIndex) {      
        m_pFW.PopMsgBox(pText.m_Text.SELECT_CONSTELLATION, MsgBoxUI.eBtnType.OK,
          delegate() {
            MsgBoxUI.ins.SetVisible(false);            
          },
          null
        );
        return;
      }
      pSend.m_pAccount = "Test";
      pSend.m_pPassword = "Test";
      pSend.m_pNickname = pName;
      pSend.m_pNicknameFull = pName;
      // The duplicate-check reply is handled in OnRecv under message 177.
      pSend.m_iOffset = 1;

      pWeb.Send_req_nickname_duplication_check_u_s(pSend);
      UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
    } else if(over == m_pMaleBtn) {
      m_eCurrSex = define.eSex.MALE;
      UpdateContents(); 
    } else if(over == m_pFemaleBtn) {
      m_eCurrSex = define.eSex.FEMALE;
      UpdateContents(); 
    } else {
      // Any other clicked object is matched against the constellation containers; clicking e_3
      // stores index 2.
      for(int i=0;i<m_tConstellBtn.Count;i++) {
        Elem pE = m_tConstellBtn[i];
        if(over == pE.m_pContainer) {
          m_iSelectConstellIndex = i;
          UpdateContents();
          break;
        }
      }
    }
  }

  public override void OnActivate(GameObject over, bool IsCheck) {
    if(true == IsCheck) {
      
    } else {
      
    }
  }

  public override void OnSubmit(GameObject over, string text) {
	  // Mirrors the submitted, trimmed name into the BabyName label.
	  if(over.gameObject == m_pNameInput.gameObject) {
		  m_pBabyName.text = text.Trim();
    }
  }

  protected override void OnVisible(bool Is) {
    if(Is) {  
      // Each time the screen becomes visible, the player is asked to choose between two options
      // before creating a baby.
      IsDaddyOrMamBoxUI pUI = (IsDaddyOrMamBoxUI)UiMgr.ins.Get(eUI.IsDaddyOrMamBoxUI);
      pUI.UpdateContents();
      pUI.SetVisible(true);
      // NewsUI is hidden only while the network wait screen is up.
      if(UiMgr.ins.IsVisible(eUI.NetWaitUI)) {
        UiMgr.ins.SetVisible(eUI.NewsUI, false);
      }

      pUI.SetCallback(
        delegate() {
          pUI.SetVisible(false);

          // 남자
          WebNetExtend pWeb = m_pFW.GetWebNet();
          req_player_sex_change_u_s pSend = req_player_sex_change_u_s.GetInstance();
          pSend.m_pAccount = Preference.GetAccountId();
          pSend.m_pPassword = Preference.GetAccountPw();
          // The first callback sends 0 and records MALE locally, while the second sends 1 and
          // records FEMALE; the local sex is set straight after sending, without waiting for a
          // reply, and later decides DADDY or MAM in OnConfirmPopupClose.
          pSend.m_bSex = 0;
          pWeb.Send_req_player_sex_change_u_s(pSend); 
          UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

          User pMy = m_pFW.GetMy();
          pMy.SetSex(define.eSex.MALE);
        },
        delegate() {
          pUI.SetVisible(false);

          // 여자
          WebNetExtend pWeb = m_pFW.GetWebNet();
          req_player_sex_change_u_s pSend = req_player_sex_change_u_s.GetInstance();
          pSend.m_pAccount = Preference.GetAccountId();
          pSend.m_pPassword = Preference.GetAccountPw();
          pSend.m_bSex = 1;
          pWeb.Send_req_player_sex_change_u_s(pSend); 
          UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

          User pMy = m_pFW.GetMy();
          pMy.SetSex(define.eSex.FEMALE);
        }
      );
    } else {
    }
  }

  public void ChangeNextScene() {
    User pMy = m_pFW.GetMy();
    BabyProfile pProfile = pMy.GetBabyProfile();
    // The player's level is passed to LoadBaby as the day value.
    int iDay = pMy.GetLv();

    m_pFW.LoadBaby(pProfile.m_eSex, iDay, pProfile.m_iEquipCostume);
    m_pFW.VisibleBaby(false);

    DelaySequence pDelay = m_pFW.GetDelaySequence();
    // Two entries are queued with values of 0.5 and 3.5 seconds. Each takes a first delegate, an
    // optional delegate given accumulated and limit seconds, and a last delegate.
    pDelay.Add(0, 0.5f,
      delegate() {
        FadeUI pFade = (FadeUI)UiMgr.ins.Get(eUI.FadeUI);
        pFade.StartFade(1.0f, null);
        pFade.UpdateContents();
        pFade.SetVisible(true);
      },
      null, 
      delegate() {
        // This screen is hidden and the living-room screen is shown only in the first entry's last
        // delegate.
        SetVisible(false);

        
        UI pUI = UiMgr.ins.Get(eUI.LivingRoomSceneUI);
        pUI.UpdateContents();
        pUI.SetVisible(true);
      }
    );

    pDelay.Add(0, 3.5f,
      delegate() {
        // The Animation component is switched off and on again before the dance is played, then
        // the idle sequence is queued with a large repeat value.
        m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = false;
        m_pFW.GetBaby().GetContainer().GetComponent<Animation>().enabled = true;

        m_pFW.PlayLoopAni(define.eAni.DANCE_0, true, 3.5f, null);
        m_pFW.PlayLoopSequenceAni(define.eAni.IDLE_0, true, 65535, null);        
      },
      delegate(float fAccumSec, float fLimitSec) {
        float fDeltaSec = fLimitSec-fAccumSec;
        if(fDeltaSec <= 0.25f) {
          
        }
      },
      delegate() {
        // The second entry finishes by hiding the fade and showing NoticeUI.
        UiMgr.ins.SetVisible(eUI.FadeUI, false);
        UI pNextUI = UiMgr.ins.Get(eUI.NoticeUI);
        pNextUI.UpdateContents();
        pNextUI.SetVisible(true);
      }
    );
  }

  public override void OnRecv(byte bGroup, byte bMsg, protocol pRes) {
    // Only group 1 messages are handled; everything else is ignored.
    if(bGroup != 1) return;
    switch(bMsg) {
    case 37: {
      UiMgr.ins.SetVisible(eUI.NetWaitUI, false);      
    }break;
    case 7: { // 육아시작
      // The button is re-enabled and the wait screen hidden before the result is read, so a failed
      // creation also unlocks the screen.
      m_pCreateBtn.GetComponent<UIButton>().isEnabled = true; 
      UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

      res_create_baby_s_u pRes2 = res_create_baby_s_u.GetInstance();
    
      if(pRes2.m_eRes == define.eResult.SUCCESS) {
        // While the tutorial is running, success shows only the toast and does not call
        // ChangeNextScene.
        if(m_pFW.GetTuto().IsExcuting()) {
          ToastUI pUI = (ToastUI)UiMgr.ins.Get(eUI.ToastUI);
          pUI.SetVisible(true);
        } else {
          ChangeNextScene();
        }
      }
    }break;
    case 177: { // 닉네임 중복체크
      res_nickname_duplication_check_s_u pRes2 = res_nickname_duplication_check_s_u.GetInstance();
      if(pRes2.m_eRes == define.eResult.SUCCESS) {
        // The confirm popup opens only for an offset of 10 and only while this screen is visible.
        if(10 == pRes2.m_iOffset) {
          if(UiMgr.ins.IsVisible(eUI.BabyCreateSceneUI)) {
            BabyCreateConfirmPopup.ins.Show(
              OnConfirmPopupClose, 
              m_pNameInput.value,
              m_pConstell.text,
              m_pBirth.text,
              m_pSex.text
            );
          }
        }
      } else {
        // A FAIL_WRONG_WORD result returns without any message box.
        if(pRes2.m_eRes == define.eResult.FAIL_WRONG_WORD) return;

        if(UiMgr.ins.IsVisible(eUI.BabyCreateSceneUI)) {
          Text pText = m_pFW.GetText();
          // For other failures, ALREADY_USED_NICKNAME is shown unless the offset is 25.
          if(25 != pRes2.m_iOffset) {
            m_pFW.PopMsgBox(pText.m_Text.ALREADY_USED_NICKNAME, MsgBoxUI.eBtnType.OK,
              delegate() {
                MsgBoxUI.ins.SetVisible(false);
              },
              null
            );
          }
        }
      }
    }break;
    }
  }
}
