/*
 * Runs a tabbed friend window. Init collects the tab children e_1, e_2, ... under Tabs in order. A
 * click on an unselected tab stores its index and calls UpdateContents. UpdateContents restyles
 * every tab, then shows the one sub-window that index maps to and hides the other two. The
 * sub-windows are FriendListUI, FriendFindUI, and FriendMailListUI filtered for either requests or
 * notices. Hiding this window hides all three sub-windows. The static ins field points at the
 * instance that last ran Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendUI : UI
{
  public class MainTab
  {
    public GameObject m_pContainer;
    public UILabel m_pActiveTitle;
    public UILabel m_pDeactiveTitle;
  }

  public static FriendUI ins = null;
  private GameObject m_pCloseBtn;
  private List<MainTab> m_tTab = new List<MainTab>();
  /// <summary>
  /// -1 means no tab is selected: UpdateContents then shows every tab as unselected, and since no
  /// switch case matches, it opens no sub-window.
  /// </summary>
  private int m_iSelectedTab = -1;

  public FriendUI()
  {
  }

  public override void Init()
  {
    base.Init();
    FriendUI.ins = this;

    m_pCloseBtn = Find.FindChildObject(this.gameObject, "CloseBtn");

    GameObject pTabRoot = Find.FindChildObject(this.gameObject, "Tabs");
    // Scans e_1, e_2, ... until the first name that is not found, so list index 0 holds e_1; a gap
    // in the numbering ends the scan, and later tabs are never collected.
    for(int i=1; ; ++i)
    {
      GameObject pTab = Find.FindChildObject(pTabRoot, "e_" + i);
      if (null == pTab) break;

      MainTab tab = new MainTab();
      tab.m_pContainer = pTab;
      tab.m_pActiveTitle = Find.FindChildComponentLabel(pTab, "ActiveTitle");
      tab.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
      m_tTab.Add(tab);
    }
  }

  /// <summary>
  /// The index is zero-based into m_tTab, so GetTabGameObject(0) returns the e_1 object.
  /// </summary>
  public GameObject GetTabGameObject(int i)
  {
    return m_tTab[i].m_pContainer;
  }

  public override void ResetContents() 
  {
    m_iSelectedTab = -1;
  }
  protected override void OnUpdate(float dt) {}
  
  /// <summary>
  /// Only stores the index; nothing changes on screen until UpdateContents runs.
  /// </summary>
  public void SetSelectedTab(int iIndex)
  {
    m_iSelectedTab = iIndex;
  }

  public override void UpdateContents() 
  {
    base.UpdateContents();

    for(int i=0; i<m_tTab.Count; ++i)
    {
      MainTab tab = m_tTab[i];

      if(i == m_iSelectedTab)
      {
        UIToggle toggle = tab.m_pContainer.GetComponent<UIToggle>();
        // instantTween is set together with the sprite alpha so the highlight shows at once rather
        // than tweening.
        toggle.instantTween = true;
        toggle.activeSprite.alpha = 1;
        toggle.value = true;
        tab.m_pActiveTitle.gameObject.SetActive(true);
        tab.m_pDeactiveTitle.gameObject.SetActive(false);
      }
      else
      {
        UIToggle toggle = tab.m_pContainer.GetComponent<UIToggle>();
        toggle.instantTween = true;
        toggle.activeSprite.alpha = 0;
        tab.m_pActiveTitle.gameObject.SetActive(false);
        tab.m_pDeactiveTitle.gameObject.SetActive(true);
      }
    }

    switch(m_iSelectedTab)
    {
    // Cases 2 and 3 both open FriendMailListUI and differ only in mail type and the number passed
    // to SetSelectReqAndNotice; every case resets its target before configuring and updating it.
    case 0:
      {
        FriendListUI ui = UiMgr.ins.Get(eUI.FriendListUI) as FriendListUI;
        ui.ResetContents();
        ui.SetSelectTab(0);
        ui.UpdateContents();
        ui.SetVisible(true);
        UiMgr.ins.SetVisible(eUI.FriendFindUI, false);
        UiMgr.ins.SetVisible(eUI.FriendMailListUI, false);
      }
      break;

    case 1:
      {
        FriendFindUI ui = UiMgr.ins.Get(eUI.FriendFindUI) as FriendFindUI;
        ui.ResetContents();
        ui.UpdateContents();
        ui.SetVisible(true);
        UiMgr.ins.SetVisible(eUI.FriendListUI, false);
        UiMgr.ins.SetVisible(eUI.FriendMailListUI, false);
      }
      break;

    case 2:
      {
        FriendMailListUI ui = UiMgr.ins.Get(eUI.FriendMailListUI) as FriendMailListUI;
        ui.ResetContents();
        ui.SetSelected(define.eMail.MAIL_FRIEND_REQ);
        ui.SetSelectReqAndNotice(2);
        ui.UpdateContents();
        ui.SetVisible(true);
        UiMgr.ins.SetVisible(eUI.FriendListUI, false);
        UiMgr.ins.SetVisible(eUI.FriendFindUI, false);
      }
      break;

    case 3:
      {
        FriendMailListUI ui = UiMgr.ins.Get(eUI.FriendMailListUI) as FriendMailListUI;
        ui.ResetContents();
        ui.SetSelected(define.eMail.MAIL_NOTICE);
        ui.SetSelectReqAndNotice(3);
        ui.UpdateContents();
        ui.SetVisible(true);
        UiMgr.ins.SetVisible(eUI.FriendListUI, false);
        UiMgr.ins.SetVisible(eUI.FriendFindUI, false);
      }
      break;
    }
  }

  public override void OnClick (GameObject over)
  {
    if(m_pCloseBtn == over)
    {
      this.SetVisible(false);
      return;
    }

    for(int i=0; i<m_tTab.Count; ++i)
    {
      // Clicks on the tab that is already selected are ignored, so clicking it again does not
      // reload its sub-window.
      if(i == m_iSelectedTab) continue;

      MainTab tab = m_tTab[i];
      if(over == tab.m_pContainer)
      {
        this.SetSelectedTab(i);
        this.UpdateContents();
        return;
      }
    }
  }

  public override void OnRecv (byte bGroup, byte bMsg, protocol pRes)
  {
    if(1 != bGroup) return;
  }

  protected override void OnVisible(bool Is)
  {
    if(Is)
    {
      // nothing
    }
    else
    {
      // When this window is hidden, for example through CloseBtn, the sub-windows are hidden too
      // so none stays on screen alone.
      UiMgr.ins.SetVisible(eUI.FriendListUI, false);
      UiMgr.ins.SetVisible(eUI.FriendFindUI, false);
      UiMgr.ins.SetVisible(eUI.FriendMailListUI, false);
    }
  }
}
