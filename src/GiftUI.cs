/*
 * Shows the player's gift inbox as a scrolling list fetched from the server in pages.
 * UpdateContents resets the scroll position and requests the list from offset 0. The reply,
 * message 21 of group 1, triggers Refresh, which fills pooled row objects from the User's gift
 * data. OnUpdate requests the next page when the scroll bar reaches the end and more gifts exist,
 * and m_IsRequesting blocks repeat requests until that reply arrives. A row's GetBtn sends a
 * receipt request for that gift's row index; the reply refreshes the list and, if fewer than five
 * gifts remain, fetches the next page.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftUI : UI
{
  private class Elem
  {
    public GameObject m_pContainer;
    public GameObject m_pGetBtn;
    public UILabel m_pTitle;
    public UILabel m_pDate;
    public UITable m_pTable;
    public GameObject m_pE1;
    public GameObject m_pE2;
    public GameObject m_pE3;
    public UISprite m_pItemIcon;
    public UILabel m_pItemCount;
    public UILabel m_pCoin;
    public UILabel m_pCash;

    public long m_lRowIndex = -1; // server db index
  }

  private GameObject m_pEmptyMsg;
  private UITable m_pTable;
  private GameObject m_pElemSrc;
  private GameObject m_pScrollView;
  private UIScrollBar m_pScrollBar;
  private GameObject m_pCloseBtn;
  /// <summary>
  /// Set when OnUpdate sends a next-page request; cleared by the list reply and by ResetContents.
  /// Requests from UpdateContents and the receipt follow-up do not set it.
  /// </summary>
  private bool m_IsRequesting = false;
  /// <summary>
  /// Row pool that only grows; Refresh reuses rows by index and hides any surplus.
  /// </summary>
  private List<Elem> m_tElem = new List<Elem>();
  /// <summary>
  /// Captured in Init so RefreshOriginalScrollViewPos can put the scroll view back at its starting
  /// position and clip offset.
  /// </summary>
  private Vector3 m_OriginalScrollViewLPos = Vector3.zero;
  private Vector2 m_fScrollViewPanelOffset = Vector2.zero;

  public GiftUI()
  {
  }

  public override void Init()
  {
    base.Init();

    m_pScrollView = Find.FindChildObject(this.gameObject, "ScrollView");
    m_OriginalScrollViewLPos = m_pScrollView.transform.localPosition;
    m_fScrollViewPanelOffset = m_pScrollView.GetComponent<UIPanel>().clipOffset;

    m_pScrollBar = Find.FindChildComponentScrollBar(this.gameObject, "Scroll Bar");
    m_pCloseBtn = Find.FindChildObject(this.gameObject, "CloseBtn");
    m_pEmptyMsg = Find.FindChildObject(this.gameObject, "EmptyMsg");

    m_pTable = Find.FindChildComponentTable(this.gameObject, "Table");
    m_pElemSrc = Find.FindChildObject(m_pTable.gameObject, "Elem");
    // The template stays inactive; CreateElem activates it only for the moment of cloning, so the
    // clones start active.
    m_pElemSrc.SetActive(false);
  }

  public override void ResetContents()
  {
    RefreshOriginalScrollViewPos();
    m_IsRequesting = false;
  }

  protected override void OnUpdate(float dt)
  {
    User m = m_pFW.GetMy();

    if(this.IsVisible())
    {
      // 여기로 보내면, 처음 content_a 받을때까지는 스크롤바가 막 움직임.
      m_pScrollBar.alpha = 0.001f;

      // 스크롤바 끝까지 이동시켰을때, 다음 리스트가 존재한다면 자동으로 보내줌.
      if(m_pScrollBar.value >= 1.0f && m.IsExistNextGiftListFromServer())
      {
        // This check runs every frame while the bar sits at the end, so it returns early while a
        // page request is still pending.
        if(true == this.m_IsRequesting) return;

        this.m_IsRequesting = true;

        WebNetExtend net = m_pFW.GetWebNet();
        req_gift_list_u_s req = req_gift_list_u_s.GetInstance();
        req.m_pAccount    = Preference.GetAccountId();
        req.m_pPassword   = Preference.GetAccountPw();
        // The offset comes from User, so each page continues after the gifts already received.
        req.m_iOffset = m.GetNextGiftOffset();
        net.Send_req_gift_list_u_s(req);
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
      }
    }
  }

  public void RefreshOriginalScrollViewPos()
  {
    // 놓여진 곳 원상복귀.
    SpringPanel pSpring = m_pScrollView.GetComponent<SpringPanel>();
    // An active SpringPanel is disabled first so it cannot move the panel away from the position
    // restored below.
    if(null != pSpring && pSpring.enabled) pSpring.enabled = false;
    m_pScrollView.transform.localPosition = m_OriginalScrollViewLPos;
    m_pScrollView.GetComponent<UIPanel>().clipOffset = m_fScrollViewPanelOffset;

    // 스크롤바도 원상복귀.
    m_pScrollBar.value = 0.0f;
  }

  public override void UpdateContents()
  {
    base.UpdateContents();

    RefreshOriginalScrollViewPos();

    WebNetExtend net = m_pFW.GetWebNet();
    req_gift_list_u_s req = req_gift_list_u_s.GetInstance();
    req.m_pAccount    = Preference.GetAccountId();
    req.m_pPassword   = Preference.GetAccountPw();
    // Offset 0 asks for the first page; rows are drawn only when the reply reaches OnRecv.
    req.m_iOffset = 0;
    net.Send_req_gift_list_u_s(req);
    UiMgr.ins.SetVisible(eUI.NetWaitUI, true);

    // 통신해서 받아오고, 그리는건 Refresh 에서.
  }

  public void Refresh()
  {
    User m = m_pFW.GetMy();
    Text t = m_pFW.GetText();
    ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

    // index counts filled rows. It advances before the item lookup, so a row skipped by the
    // continue below still counts as used and stays visible.
    int index = 0;
    for(int i=0; i<m.GetGiftCount(); ++i)
    {
      Gift pGift = m.GetGift(i);

      if(index >= m_tElem.Count)
      {
        m_tElem.Add( this.CreateElem(m_pTable.gameObject, "e_"+index) );
      }

      Elem pElem = m_tElem[index++];
      pElem.m_pContainer.SetActive(true);

      pElem.m_lRowIndex = pGift.m_lRowIndex;

      pElem.m_pTitle.text = pGift.m_pTitle;
      System.DateTime nowTime = System.DateTime.Now;
      string setStr = (pGift.m_bYear + 1792) + "/" + pGift.m_bMonth + "/" + pGift.m_bDay + " " + pGift.m_bHour + ":" + pGift.m_bMinute;
      // The gift time is built as a year/month/day hour:minute string and parsed with
      // Convert.ToDateTime, so it depends on the current culture's date format.
      System.DateTime setTime = System.Convert.ToDateTime(setStr);
      var timeSpan = nowTime - setTime;
      var day  = timeSpan.Days;
      var hour = timeSpan.Hours;
      var min  = timeSpan.Minutes;
      // Shows the time left of a seven-day window. For example 2 days 5 hours 10 minutes after
      // sending, day becomes 4 and the label reads 4 days 18 hours 49 minutes.
      day = 6 - day;
      // On the last day only hours and minutes are shown; after seven or more full days, day goes
      // negative and the label is fixed at zero.
      if(day == 0)
      {
        pElem.m_pDate.text = "" + (23-hour) + t.m_Text.HOUR + " " + (59-min) + t.m_Text.MINUTE;
      }
      else if(day < 0)
      {
        pElem.m_pDate.text = "0" + t.m_Text.HOUR + " 0" + t.m_Text.MINUTE;
      }
      else
      {
        pElem.m_pDate.text = "" + day + t.m_Text.DAY + " " + (23-hour) + t.m_Text.HOUR + " " + (59-min) + t.m_Text.MINUTE;
      }

      pElem.m_pE1.SetActive(false);
      pElem.m_pE2.SetActive(false);
      pElem.m_pE3.SetActive(false);

      // An item code of -1 means the gift has no item. An unknown code is logged, and continue
      // skips the coin, cash and inner-table steps for that row.
      if(-1 != pGift.m_iItemCode)
      {
        pElem.m_pE1.SetActive(true);
        ItemTable.Profile pItemPf = pItemTable.GetProfile(pGift.m_iItemCode);
        if(null == pItemPf)
        {
          Debug.LogError("if(null == pItemPf), code- "+ pGift.m_iItemCode);
          continue;
        }
        m_pFW.ChangeItemIcon(pElem.m_pItemIcon, pItemPf.icon);
        pElem.m_pItemCount.text = pGift.m_iItemCount.ToString();
      }

      if(0 < pGift.m_iCoin)
      {
        pElem.m_pE2.SetActive(true);
        pElem.m_pCoin.text = Func.GetCommaNumber(pGift.m_iCoin);
      }
      
      if(0 < pGift.m_iCash)
      {
        pElem.m_pE3.SetActive(true);
        pElem.m_pCash.text = Func.GetCommaNumber(pGift.m_iCash);
      }

      // Repositions the inner table so only the active reward parts are laid out.
      pElem.m_pTable.repositionNow = true;
    }

    // Rows beyond the current gift count are hidden, not destroyed, so the next Refresh can reuse
    // them.
    for(int i=index; i<m_tElem.Count; ++i)
    {
      Elem pElem = m_tElem[i];
      pElem.m_pContainer.SetActive(false);
    }

    m_pTable.repositionNow = true;

    // 받아온 리스트가 5개 꽉찼는데, 스크롤바가 끝에 위치하면.
    // Alpha 가 1.0f 가 아닌 상태라기 무조건 원위치로 보내버린다. 이걸 방지하기 위함.
    if(m_pScrollBar.value >= 1.0f)
    {
      m_pScrollBar.value = 0.99f;
    }

    // EmptyMsg shows only when no gift row was filled.
    if(index > 0)
      m_pEmptyMsg.SetActive(false);
    else
      m_pEmptyMsg.SetActive(true);
  }

  private Elem CreateElem(GameObject pParent, string pName)
  {
    m_pElemSrc.SetActive(true);
    GameObject pElem = GameObject.Instantiate(m_pElemSrc) as GameObject;
    m_pElemSrc.SetActive(false);

    // Setting transform.parent keeps world values by default, so the template's local position,
    // rotation and scale are saved and reapplied after parenting.
    Vector3        pos   = pElem.transform.localPosition;
    Quaternion     rot   = pElem.transform.localRotation;
    Vector3        scale = pElem.transform.localScale;
    pElem.transform.parent = pParent.transform;
    pElem.transform.localPosition = pos;
    pElem.transform.localRotation = rot;
    pElem.transform.localScale = scale;
    pElem.name = pName;

    Elem e = new Elem();
    e.m_pContainer  = pElem;
    e.m_pTitle      = Find.FindChildComponentLabel(pElem, "Title");
    e.m_pDate       = Find.FindChildComponentLabel(pElem, "Date");
    e.m_pGetBtn     = Find.FindChildObject(pElem, "GetBtn");
    e.m_pTable      = Find.FindChildComponentTable(pElem, "ElemTable");
    e.m_pE1         = Find.FindChildObject(e.m_pTable.gameObject, "e_1");
    e.m_pE2         = Find.FindChildObject(e.m_pTable.gameObject, "e_2");
    e.m_pE3         = Find.FindChildObject(e.m_pTable.gameObject, "e_3");
    e.m_pItemIcon   = Find.FindChildComponentSprite(e.m_pE1, "ItemIcon");
    e.m_pItemCount  = Find.FindChildComponentLabel(e.m_pE1, "ItemCount");
    e.m_pCoin       = Find.FindChildComponentLabel(e.m_pE2, "Coin");
    e.m_pCash       = Find.FindChildComponentLabel(e.m_pE3, "Cash");
    return e;
  }

  public override void OnClick (GameObject over)
  {
    if(m_pCloseBtn == over)
    {
      this.SetVisible(false);
      return;
    }

    for(int i=0; i<m_tElem.Count; ++i)
    {
      Elem e = m_tElem[i];

      // The first row whose button matches sends its server row index, and the loop stops there.
      if(over == e.m_pGetBtn)
      {
        WebNetExtend net = m_pFW.GetWebNet();
        req_gift_receipt_u_s req = req_gift_receipt_u_s.GetInstance();
        req.m_pAccount    = Preference.GetAccountId();
        req.m_pPassword   = Preference.GetAccountPw();
        req.m_lRowIndex = e.m_lRowIndex;
        net.Send_req_gift_receipt_u_s(req);
        UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        break;
      }
    }
  }

  protected override void OnVisible(bool Is)
  {
    if(Is)
    {
      UITransformAnimation pAnim = this.gameObject.GetComponentInChildren<UITransformAnimation>();
      pAnim.enabled = true;

      // The scroll view is moved to the Hide layer. The callback queued on the delay sequence
      // returns it to the UI layer and scrolls it by 1.0.
      Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("Hide"));
      DelaySequence pSeq = m_pFW.GetDelaySequence();
      pSeq.Add(0, 0.4f, null, null, delegate() {
        Func.ChangeLayer(m_pScrollView, LayerMask.NameToLayer("UI"));
        m_pScrollView.GetComponent<UIScrollView>().Scroll(1.0f);
      });
    }    
  }

  public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
  {
    if(1 != bGroup) return;

    switch(bMsg)
    {
    case 21: // res_gift_list_u_s
      {
        Refresh();
        // Cleared after Refresh so OnUpdate can fetch another page.
        m_IsRequesting = false;
        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
      }
      break;

    case 23: // res_gift_receipt_u_s
      {
        Refresh();
        UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

        // 5개 리스트가 찼다면, getBtn 하나를 삭제해서 다음 리스트를 업데이트.
        User m = m_pFW.GetMy();
        // Refills the list after a receipt leaves fewer than five gifts, using the next offset;
        // m_IsRequesting is not set for this request.
        if(m.GetGiftCount() < 5 && m.IsExistNextGiftListFromServer())
        {
          WebNetExtend net = m_pFW.GetWebNet();
          req_gift_list_u_s req = req_gift_list_u_s.GetInstance();
          req.m_pAccount    = Preference.GetAccountId();
          req.m_pPassword   = Preference.GetAccountPw();
          req.m_iOffset = m.GetNextGiftOffset();
          net.Send_req_gift_list_u_s(req);
          UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
      }
      break;
    }
  }
}
