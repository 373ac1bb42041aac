/*
 * Purchase dialog that buys a chosen count of one item with coins and can apply discount tickets
 * of the same grade to lower the price. SetBuyInfo stores the item code and count. UpdateContents
 * then finds the matching ticket, fills in the icon, name and count, and shows the total cost. The
 * plus and minus buttons change how many tickets are applied and redraw through UpdateContents. OK
 * checks coins and the count limit, sends a buy request and shows the wait screen, and the dialog
 * closes when OnRecv gets the buy response.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyBoxUI : UI
{
    private GameObject m_pOkBtn = null;
    private GameObject m_pCloseBtn = null;
    private UISprite m_pPackageIcon = null;
    private UILabel m_pBuyCount = null;
    private UILabel m_pCoast = null;

    private GameObject m_pDiscountLayer = null;
    private UISprite m_pDiscountIcon = null;
    private UILabel m_pDiscountCount = null;
    private GameObject m_pIncCountBtn = null;
    private GameObject m_pDecCountBtn = null;
    private UILabel m_pUseCount = null;

    private GameObject m_pNoDiscountMsg = null;
    private GameObject m_pNoUseDiscountMsg = null;

    private UILabel m_pItemName = null;

    /// <summary>
    /// -1 means no item has been set; UpdateContents and the OK button both do nothing while it
    /// holds.
    /// </summary>
    private int m_iItemCode = -1;
    private int m_iBuyCount = 0;

    /// <summary>
    /// Code of the discount ticket matched to the item's grade, or -1 when the item may not use
    /// tickets; it is sent with the buy request.
    /// </summary>
    private int m_iDiscountItemCode = -1;
    /// <summary>
    /// Number of tickets the player chose to apply; each one takes one unit price off the total.
    /// </summary>
    private int m_iDiscountUseCount = 0;

    public override void Init()
    {
        base.Init();

        m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pPackageIcon = Find.FindChildComponentSprite(gameObject, "PackageIcon");
        m_pBuyCount = Find.FindChildComponentLabel(gameObject, "BuyCount");
        m_pCoast = Find.FindChildComponentLabel(gameObject, "Coast");

        m_pDiscountLayer = Find.FindChildObject(gameObject, "DiscountLayer");
        m_pDiscountIcon = Find.FindChildComponentSprite(m_pDiscountLayer, "DiscountIcon");
        m_pDiscountCount = Find.FindChildComponentLabel(m_pDiscountLayer, "DiscountCount");
        m_pIncCountBtn = Find.FindChildObject(m_pDiscountLayer, "IncCountBtn");
        m_pDecCountBtn = Find.FindChildObject(m_pDiscountLayer, "DecCountBtn");
        m_pUseCount = Find.FindChildComponentLabel(m_pDiscountLayer, "UseCount");

        m_pNoDiscountMsg = Find.FindChildObject(gameObject, "NoDiscountMsg");
        m_pNoUseDiscountMsg = Find.FindChildObject(gameObject, "NoUseDiscountMsg");

        m_pItemName = Find.FindChildComponentLabel(gameObject, "ItemName");
    } // public override void Init() //

    /// <summary>
    /// Clears the item and the ticket choice so the next SetBuyInfo starts with no tickets applied,
    /// since SetBuyInfo itself does not touch the ticket count.
    /// </summary>
    public override void ResetContents()
    {
        m_iItemCode = -1;
        m_iBuyCount = 0;
        m_iDiscountItemCode = -1;
        m_iDiscountUseCount = 0;
    } // public override void ResetContents() //

    protected override void OnUpdate( float dt ) { } // protected override void OnUpdate( float dt ) //

    /// <summary>
    /// Only stores the values; nothing is redrawn until UpdateContents runs, and that needs a count
    /// above 0 and a code other than -1.
    /// </summary>
    public void SetBuyInfo( int iItemCode, int iBuyCount )
    {
        m_iItemCode = iItemCode;
        m_iBuyCount = iBuyCount;
    } // public void SetBuyInfo( int iItemCode, int iBuyCount ) //

    /// <summary>
    /// Scans the item table for a discount-type item whose grade equals the bought item's grade,
    /// taking the first one the enumeration yields and how many of it the player holds. With
    /// tickets held, the panel shows held minus applied, e.g. 5 held and 2 applied shows 3; with
    /// none, the no-discount message shows instead. Recycled items and equip, toy and deco items
    /// then override this with the cannot-use message.
    /// </summary>
    private void RefreshOwnDiscountItem()
    {
        if( -1 == m_iItemCode )
        {
            return;
        }

        do
        {
            User pUser = m_pFW.GetMy();
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;

            Dictionary<int, ItemTable.Profile>.Enumerator itor = pItemTable.GetIterator();

            // These stay -1 and 0 when the scan finds no matching ticket.
            int iItemCode = -1;
            int iOwnCount = 0;

            ItemTable.Profile pBuyProfile = pItemTable.GetProfile(m_iItemCode);
            while( itor.MoveNext() )
            {
                ItemTable.Profile pProfile = itor.Current.Value;

                if( define.eItem.ITEM_DISCOUNT != pProfile.type )
                {
                    continue;
                }

                if( pBuyProfile.grade != pProfile.grade )
                {
                    continue;
                }

                // The count is read even when it is 0, so a matching ticket the player does not
                // own still sets iItemCode.
                iOwnCount = pUser.GetItemCountFromInven(pProfile.code);
                iItemCode = pProfile.code;
                break;
            }

            {
                ItemTable.Profile pProfile = pItemTable.GetProfile(iItemCode);
                if(null != pProfile)
                {
                    m_pFW.ChangeItemIcon(m_pDiscountIcon, pProfile.icon);
                }
            }

            if(0 < iOwnCount)
            {
                m_pNoDiscountMsg.SetActive(false);
                m_pNoUseDiscountMsg.SetActive(false);
                m_pDiscountLayer.SetActive(true);

                m_pDiscountCount.text = (iOwnCount - m_iDiscountUseCount).ToString();
                m_pUseCount.text = m_iDiscountUseCount.ToString();
            }
            else
            {
                m_pNoDiscountMsg.SetActive(true);
                m_pNoUseDiscountMsg.SetActive(false);
                m_pDiscountLayer.SetActive(false);
            }

            // 재가공 아이템은 할인권 사용이 불가능!
            GranulationItemTable pGranulationItemTable = m_pFW.GetSave(define.eSave.GRANULATION_ITEM) as GranulationItemTable;
            GranulationItemTable.Profile pGranulationItemProfile = pGranulationItemTable.GetProfile(m_iItemCode);
            if(null == pGranulationItemProfile)
            {
            }
            else if(true == pGranulationItemProfile.recycle)
            {
                // Clearing the code makes the buy request carry -1 as its discount item.
                iItemCode = -1;

                // 할인권 사용 불가능 메시지!
                m_pNoUseDiscountMsg.SetActive(true);
                m_pDiscountLayer.SetActive(false);
                m_pNoDiscountMsg.SetActive(false);
            }

            // 도감 아이템은 할인권을 사용할 수 없습니다.
            // 복장은 할인권을 사용할 수 없습니다.
            if(define.eItem.ITEM_EQUIP == pBuyProfile.type ||
               define.eItem.ITEM_TOY == pBuyProfile.type ||
               define.eItem.ITEM_DECO == pBuyProfile.type)
            {
                iItemCode = -1;

                // 할인권 사용 불가능 메시지!
                m_pNoUseDiscountMsg.SetActive(true);
                m_pDiscountLayer.SetActive(false);
                m_pNoDiscountMsg.SetActive(false);
            }

            // Stored after both restriction checks, so a recycled item or an equip, toy or deco
            // item always ends with -1 here.
            m_iDiscountItemCode = iItemCode;
        }
        while(false);
    } // private void RefreshOwnDiscountItem() //

    public override void UpdateContents()
    {
        base.UpdateContents();

        // Nothing is drawn until SetBuyInfo has supplied a real item and a positive count.
        if(m_iBuyCount <= 0 || m_iItemCode == -1)
        {
            return;
        }

        // Runs first so the ticket code and the ticket panel are current before the price is
        // drawn.
        RefreshOwnDiscountItem();

        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pProfile = pItemTable.GetProfile(m_iItemCode);

        m_pFW.ChangeItemIcon(m_pPackageIcon, pProfile.icon);
        pProfile = pItemTable.GetProfile(m_iItemCode);
        m_pBuyCount.text = m_iBuyCount.ToString();

        m_pItemName.text = pProfile.name;

        int iDiscountAmount = 0;
        if(0 < m_iDiscountUseCount)
        {
            iDiscountAmount = pProfile.purchase * m_iDiscountUseCount;
        }

        // Each applied ticket removes one unit price, and the result is clamped at 0: purchase
        // 1500, buy 4 and 1 ticket gives 6000 - 1500 = 4500.
        int iTotalCost = pProfile.purchase * m_iBuyCount - iDiscountAmount;
        if(0 > iTotalCost)
        {
            iTotalCost = 0;
        }

        m_pCoast.text = Func.GetCommaNumber(iTotalCost);

    } // public override void UpdateContents() //

    public override void OnClick( GameObject over )
    {
        if( m_pOkBtn == over )
        {
            if(m_iItemCode == -1)
            {
                return;
            }

            if(m_iBuyCount <= 0)
            {
                return;
            }

            Text pText = m_pFW.GetText();
            User pUser = m_pFW.GetMy();

            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pProfile = pItemTable.GetProfile(m_iItemCode);

            // Repeats the cost formula from UpdateContents, without the clamp at 0.
            int iTotalCost = pProfile.purchase * m_iBuyCount;

            if(0 < m_iDiscountUseCount)
            {
                iTotalCost -= pProfile.purchase * m_iDiscountUseCount;
            }

            // The coin check runs before the buy-count limit, so a player who is short of coins
            // sees that message first.
            if(pUser.GetCoin() < iTotalCost)
            {
                m_pFW.PopAlertMsgBox(pText.m_Text.LACK_COIN, AlertMsgBoxUI.eBtnType.OK, GetOK, null);
                return;
            }

            if(define.MAX_BUY_AND_SELL_COUNT < m_iBuyCount)
            {
                string szMsg = pText.GetParamString(pText.m_Text.MAX_BUY_COUNT_OVER, define.MAX_BUY_AND_SELL_COUNT);
                m_pFW.PopAlertMsgBox(szMsg, AlertMsgBoxUI.eBtnType.OK, GetOK, null);
                return;
            }

            WebNetExtend pWebNet = m_pFW.GetWebNet();
            // The request object comes from GetInstance and is refilled on every send, with the
            // ticket code and ticket count sent alongside the item.
            req_item_buy_u_s pSend = req_item_buy_u_s.GetInstance();

            pSend.m_pAccount = Preference.GetAccountId();
            pSend.m_pPassword = Preference.GetAccountPw();
            pSend.m_iCode = m_iItemCode;
            pSend.m_iCount = m_iBuyCount;
            pSend.m_iDiscountItemCode = m_iDiscountItemCode;
            pSend.m_iDiscountItemCount = m_iDiscountUseCount;

            pWebNet.Send_req_item_buy_u_s(pSend);
            // The wait screen stays up until OnRecv gets the buy response.
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if(m_pCloseBtn == over)
        {
            SetVisible(false);
        }
        else if(m_pIncCountBtn == over)
        {
            // Refuses another ticket once the discount already covers the whole cost, e.g.
            // purchase 100 with buy 3 stops at 3 tickets. It then also requires the player to hold
            // more tickets than are applied.
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pProfile = pItemTable.GetProfile(m_iItemCode);

            int iTotalCost = pProfile.purchase * m_iBuyCount;

            int iDiscountAmount = 0;
            if(0 < m_iDiscountUseCount)
            {
                iDiscountAmount = pProfile.purchase * m_iDiscountUseCount;
            }

            if(iTotalCost <= iDiscountAmount)
            {
                return;
            }

            User pUser = m_pFW.GetMy();
            int iOwnCount = pUser.GetItemCountFromInven(m_iDiscountItemCode);
            if(iOwnCount >= m_iDiscountUseCount + 1)
            {
                ++m_iDiscountUseCount;
                UpdateContents();
            }
        }
        else if(m_pDecCountBtn == over)
        {
            // Lowers the count only while at least one ticket is applied, so it never drops below
            // 0.
            if(0 <= (m_iDiscountUseCount - 1))
            {
                --m_iDiscountUseCount;
                UpdateContents();
            }
        }
    }

    public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
    {
        if( (byte)define.eGroup.GAME != bGroup )
        {
            return;
        }

        // Hides the wait screen and this dialog; the response contents are not read here.
        if(prot.ru.game.PROT_RES_ITEM_BUY == bMsg)
        {
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
            SetVisible(false);
        }
    } // public override void OnRecv( byte bGroup, byte bMsg, protocol pRes ) //

    /// <summary>
    /// Callback for the alerts raised by the OK button; it only hides the alert.
    /// </summary>
    void GetOK() { UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false); }

    /// <summary>
    /// Re-enables the child transform animation each time the dialog is shown.
    /// </summary>
    protected override void OnVisible( bool Is )
    {
        if(true == Is)
        {
            GetComponentInChildren<UITransformAnimation>().enabled = true;
        }
    } // protected override void OnVisible( bool Is ) //
}
