/*
 * Lets the player choose how many capacity purchases to make at once, shows the summed coin cost
 * and capacity gain, and sends the purchase request. Purchase tiers are looked up by number in the
 * capacity cost table, starting one past the user's current purchase count. The increase button
 * stops at the last tier that exists, and the decrease button stops at 1. A group 1, message 19
 * reply closes the box and the wait screen.
 */
using UnityEngine;

public class RefriCapBuyBoxUI : UI
{
    GameObject m_pOkBtn;
    GameObject m_pCloseBtn;
    UILabel m_pMsg;
    GameObject m_pIncCountBtn;
    GameObject m_pDecCountBtn;
    UILabel m_pBuyCount;

    /// <summary>
    /// Number of purchases chosen in this box; it is at least 1 and is reset to 1 by ResetContents.
    /// </summary>
    int m_iBuyCount;

    public override void Init()
    {
        base.Init();

        m_pOkBtn = Find.FindChildObject(this.gameObject, "OkBtn");
        m_pCloseBtn = Find.FindChildObject(this.gameObject, "CloseBtn");
        m_pMsg = Find.FindChildComponentLabel(this.gameObject, "Msg");

        GameObject root = Find.FindChildObject(this.gameObject, "CountLayer");
        m_pIncCountBtn = Find.FindChildObject(root, "IncCountBtn");
        m_pDecCountBtn = Find.FindChildObject(root, "DecCountBtn");
        m_pBuyCount = Find.FindChildComponentLabel(root, "Count");
    }
    public override void ResetContents()
    {
        m_pMsg.text = string.Empty;
        m_iBuyCount = 1;
    }
    protected override void OnUpdate(float dt)
    {

    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        User my = m_pFW.GetMy();
        Text t = m_pFW.GetText();
        // Tiers are numbered on from the purchases already made. For example, with 2 bought and
        // m_iBuyCount 3, myBc is 3 and totBc is 6, so tiers 3, 4 and 5 are summed.
        int myBc = my.GetRefriCapacityBuyCount()+1;
        int totBc = myBc + m_iBuyCount;

        int coast = 0;
        int addCap = 0;

        RefriCapacityCoastTable rccTbl = m_pFW.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
        for (int i = myBc; i < totBc; i++)
        {
            RefriCapacityCoastTable.Profile rccp = rccTbl.GetProfile(i);
            coast += rccp.coast;
            addCap += rccp.capacity;
        }        

        m_pBuyCount.text = m_iBuyCount.ToString();

        string msg = t.GetParamString(t.m_Text.BUY_CAPACITY, Func.GetCommaNumber(coast), addCap.ToString());
        m_pMsg.text = msg;
    }
    public override void OnClick(GameObject over)
    {
        if (over == m_pOkBtn)
        {
            Text t = m_pFW.GetText();
            User my = m_pFW.GetMy();
            // This is the number of the last tier the purchase would reach; a missing profile
            // means the table has no such tier.
            int myBc = m_iBuyCount + my.GetRefriCapacityBuyCount();

            RefriCapacityCoastTable rccTbl = m_pFW.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
            RefriCapacityCoastTable.Profile rccp = rccTbl.GetProfile(myBc);
            if (null == rccp)
            {
                m_pFW.PopMsgBox(t.m_Text.MAX_REFRI_CAPACITY, MsgBoxUI.eBtnType.OK, delegate()
                {
                    MsgBoxUI.ins.SetVisible(false);
                }, null);
                return;
            }

            if (my.GetCoin() < rccp.coast)
            {
                m_pFW.PopMsgBox(t.m_Text.LACK_COIN, MsgBoxUI.eBtnType.OK, delegate()
                {
                    MsgBoxUI.ins.SetVisible(false);
                }, null);
                return;
            }


            WebNetExtend web = m_pFW.GetWebNet();
            req_buy_refri_capacity_u_s req = req_buy_refri_capacity_u_s.GetInstance();
            req.m_pAccount = Preference.GetAccountId();
            req.m_pPassword = Preference.GetAccountPw();
            // Only the count is sent; the cost and capacity shown in this box are not part of the
            // request.
            req.m_iBuyCount = m_iBuyCount;

            web.Send_req_buy_refri_capacity_u_s(req);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if(over == m_pCloseBtn)
        {
            this.SetVisible(false);
        }
        else if (over == m_pIncCountBtn)
        {
            m_iBuyCount++;

            User my = m_pFW.GetMy();
            int totBc = m_iBuyCount + my.GetRefriCapacityBuyCount();

            RefriCapacityCoastTable rccTbl = m_pFW.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
            RefriCapacityCoastTable.Profile rccp = rccTbl.GetProfile(totBc);
            if (null == rccp)
            {
                // If the table has no tier for the new total, the increment is undone, so the
                // count never goes past the highest tier.
                m_iBuyCount--;
            }

            UpdateContents();
        }
        else if(over == m_pDecCountBtn)
        {
            m_iBuyCount--;
            if (1 > m_iBuyCount)
            {
                m_iBuyCount = 1;
            }
            UpdateContents();
        }
    }
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if (bGroup != 1)
        {
            return;
        }

        switch (bMsg)
        {
            // Message 19 in group 1 closes the box and the wait screen without reading the reply's
            // contents.
            case 19:
                {
                    SetVisible(false);
                    UiMgr.ins.SetVisible(eUI.NetWaitUI, false);
                }
                break;
        }
    }
    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            UITransformAnimation an = this.gameObject.GetComponentInChildren<UITransformAnimation>();
            an.enabled = true;
        }
    }
}
