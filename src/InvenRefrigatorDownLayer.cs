/*
 * Runs the bottom bar of the refrigerator screen. It shows the coin total, a grade filter, and a
 * count of items held against capacity. It also has a sell-quantity stepper that repeats while a
 * button is held, a sell confirmation that sends the sale request, and the entry to buying more
 * capacity. The material and menu layers reach it through the static `ins`, which `Init` sets, and
 * they read the grade filter through `GetSelSort`. `RefreshSellInfo` takes its item code from
 * `InvenRefrigatorDetailLayer.ins`. `Init` must run before any other member, since it resolves
 * every widget the other methods use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvenRefrigatorDownLayer : MonoBehaviour
{
    /// <summary>
    /// Grade filter shared with the material and menu layers, which treat `NUM_OF_ITEMGRADE` as
    /// "show every grade"; `OnClickGradeBtn` steps it forward and wraps back to `NORMAL`.
    /// </summary>
    private define.eItemGrade mSelSort;
    public static InvenRefrigatorDownLayer ins;
    private UILabel m_pLeftCoin;
    private GameObject m_pGradeBtn;
    private GameObject m_pSellBtn;
    private GameObject m_pSellCountLayer;
    private UILabel m_pSellCount;
    private UILabel mCapacityLabel;
    /// <summary>
    /// Quantity to sell. `OnClickIncBtn` caps it at the owned count and `OnClickDecBtn` floors it
    /// at 1; `RefreshSellInfo` forces it to 0 when nothing is owned and back to 1 when something
    /// is.
    /// </summary>
    private int m_iSellCount = 1;
    private bool m_isPressInc;
    private bool m_isPressDec;
    /// <summary>
    /// Accumulates time since the last auto-repeat step; compared with `m_tCheckTime`.
    /// </summary>
    private float m_timeSpan;
    private float m_tCheckTime = 0.1f;
    /// <summary>
    /// Hold time since the press began, shared by both buttons; auto-repeat starts only after it
    /// passes `m_StartTime`, and each release clears it.
    /// </summary>
    private float m_timeSpan2;
    private float m_StartTime = 0.5f;

    public void Init()
    {
        ins = this;
        m_pLeftCoin = Find.FindChildComponentLabel(base.gameObject, "LeftCoin");
        m_pSellBtn = Find.FindChildObject(base.gameObject, "SellBtn");
        m_pSellCount = Find.FindChildComponentLabel(base.gameObject, "SellCount");
        m_pSellCountLayer = Find.FindChildObject(base.gameObject, "SellCountLayer");
        m_pGradeBtn = Find.FindChildObject(base.gameObject, "GradeBtn");
        this.mCapacityLabel = Find.FindChildComponentLabel(base.gameObject, "CapacityLabel");
    }

    /// <summary>
    /// Hold-to-repeat for the stepper buttons. Example: holding the increase button changes nothing
    /// for the first 0.5 s. After that, a step fires each time more than 0.1 s has built up, so
    /// about ten steps a second. Because both flags add to `m_timeSpan2`, holding both buttons
    /// builds up the hold time twice per frame.
    /// </summary>
    private void Update()
    {
        if (this.m_isPressInc)
        {
            this.m_timeSpan2 += Time.deltaTime;
            if (this.m_timeSpan2 > this.m_StartTime)
            {
                this.m_timeSpan += Time.deltaTime;
                if (this.m_timeSpan > this.m_tCheckTime)
                {
                    this.OnClickIncBtn();
                    this.m_timeSpan = 0f;
                }
            }
        }
        if (this.m_isPressDec)
        {
            this.m_timeSpan2 += Time.deltaTime;
            if (this.m_timeSpan2 > this.m_StartTime)
            {
                this.m_timeSpan += Time.deltaTime;
                if (this.m_timeSpan > this.m_tCheckTime)
                {
                    this.OnClickDecBtn();
                    this.m_timeSpan = 0f;
                }
            }
        }
    }

    public void UpdateContents()
    {
        // Children "_0" to "_5" under the grade button are labels for each grade value; only the
        // one whose index equals `mSelSort` stays active.
        for (int i = 0; i <= 5; i++)
        {
            GameObject go = Find.FindChildObject(this.m_pGradeBtn, "_" + i);
            if (this.mSelSort == ((define.eItemGrade)i))
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
        User my = Framework.ins.GetMy();
        this.m_pLeftCoin.text = Func.GetCommaNumber(my.GetCoin());
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        int tRefriItemCount = 0;
        Dictionary<int, InvenItem> inven = my.GetInven();
        // Adds up the stack counts of every inventory entry whose profile has the `refrigator`
        // flag, so the usage figure counts units, not distinct items.
        foreach (KeyValuePair<int, InvenItem> pair in inven)
        {
            ItemTable.Profile profile = cItemTable.GetProfile(pair.Key);
            if (profile.refrigator)
            {
                tRefriItemCount += pair.Value.m_sCount;
            }
        }
        int tRefriCapacity = define.DEFAULT_REFRI_CAPACITY;
        int refriCapacityBuyCount = my.GetRefriCapacityBuyCount();
        RefriCapacityCoastTable cRefriCapacityCoast = Framework.ins.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
        // Capacity is the default plus whatever the coast table gives for the number of upgrades
        // bought. Example: 12 units held, default 30, bought tiers adding 10 → label "12/40".
        tRefriCapacity += cRefriCapacityCoast.GetTotalCapacity(refriCapacityBuyCount);
        this.mCapacityLabel.text = tRefriItemCount.ToString() + "/" + tRefriCapacity;
    }

    /// <summary>
    /// Only stores the value; the labels change on the next `RefreshSellInfo`.
    /// </summary>
    public void SetSellCount(int n)
    {
        this.m_iSellCount = n;
    }

    public define.eItemGrade GetSelSort()
    {
        return this.mSelSort;
    }

    public void RefreshLeftCoin()
    {
        this.m_pLeftCoin.text = Func.GetCommaNumber(Framework.ins.GetMy().GetCoin());
    }

    public void EnableSellButton(bool b)
    {
        this.m_pSellBtn.GetComponent<UIButton>().isEnabled = b;
    }

    public void ShowSellLayer(bool b)
    {
        this.m_pSellCountLayer.SetActive(b);
        // Hiding the sell layer also resets the price shown on the sell button to "0".
        if (!b)
        {
            Find.FindChildComponentLabel(this.m_pSellBtn, "Coin").text = "0";
        }
    }

    /// <summary>
    /// Rebuilds the price and quantity labels for the item the detail layer currently shows, then
    /// enables selling only for a positive quantity. Example: unit sell price 150, quantity 3 →
    /// button shows 450, formatted with commas.
    /// </summary>
    public void RefreshSellInfo()
    {
        User my = Framework.ins.GetMy();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        int curItemCode = InvenRefrigatorDetailLayer.ins.GetCurItemCode();
        ItemTable.Profile profile = cItemTable.GetProfile(curItemCode);
        int count = my.GetItemCountFromInven(curItemCode);
        if (count <= 0)
        {
            this.m_iSellCount = 0;
        }
        else if (this.m_iSellCount <= 0)
        {
            this.m_iSellCount = 1;
        }
        UILabel label = Find.FindChildComponentLabel(this.m_pSellBtn, "Coin");
        label.text = Func.GetCommaNumber(profile.sell * this.m_iSellCount);
        this.m_pSellCount.text = this.m_iSellCount.ToString();
        this.EnableSellButton(this.m_iSellCount > 0);
    }

    public void OnClickSellButton()
    {
        int iItemCode = InvenRefrigatorDetailLayer.ins.GetCurItemCode();
        // -1 from the detail layer means no item is selected, so nothing is sold.
        if (iItemCode == -1)
        {
            return;
        }
        if (this.m_iSellCount <= 0)
        {
            return;
        }
        Text text = Framework.ins.GetText();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile profile = cItemTable.GetProfile(iItemCode);
        string coin = Func.GetCommaNumber(profile.sell * this.m_iSellCount);
        string content = text.GetParamString(text.m_Text.SELL_ITEM, profile.name, this.m_iSellCount.ToString(), coin);

        // The OK handler reads `m_iSellCount` when OK is pressed, while the item code was captured
        // at click time. It sends the request with the stored account credentials, closes the box
        // and shows the network wait overlay.
        Framework.ins.PopMsgBox(content, MsgBoxUI.eBtnType.OK_AND_CANCEL, delegate
        {
            WebNetExtend webNet = Framework.ins.GetWebNet();
            req_item_sell_u_s pReq = req_item_sell_u_s.GetInstance();
            pReq.m_pAccount = Preference.GetAccountId();
            pReq.m_pPassword = Preference.GetAccountPw();
            pReq.m_iCode = iItemCode;
            pReq.m_iCount = this.m_iSellCount;
            webNet.Send_req_item_sell_u_s(pReq);
            MsgBoxUI.ins.SetVisible(false);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }, delegate
        {
            MsgBoxUI.ins.SetVisible(false);
        });
    }

    public void OnClickIncBtn()
    {
        int curItemCode = InvenRefrigatorDetailLayer.ins.GetCurItemCode();
        this.m_iSellCount++;
        User my = Framework.ins.GetMy();
        int count = my.GetItemCountFromInven(curItemCode);
        // Caps the count at what is owned; with none owned it drops to 0, and `RefreshSellInfo`
        // then disables the button.
        if (this.m_iSellCount > count)
        {
            this.m_iSellCount = count;
        }
        this.RefreshSellInfo();
    }

    public void OnClickDecBtn()
    {
        this.m_iSellCount--;
        // Floor of 1 here; `RefreshSellInfo` still lowers it to 0 if the item is no longer owned.
        if (this.m_iSellCount < 1)
        {
            this.m_iSellCount = 1;
        }
        this.RefreshSellInfo();
    }

    public void OnPressIncBtn()
    {
        this.m_isPressInc = true;
    }

    public void OnReleaseIncBtn()
    {
        this.m_isPressInc = false;
        // Clearing the hold time makes the next press wait the full start delay again before
        // repeating.
        this.m_timeSpan2 = 0f;
    }

    public void OnPressDecBtn()
    {
        this.m_isPressDec = true;
    }

    public void OnReleaseDecBtn()
    {
        this.m_isPressDec = false;
        this.m_timeSpan2 = 0f;
    }

    /// <summary>
    /// Steps the filter one grade forward, going from `NUM_OF_ITEMGRADE` back to `NORMAL`. It then
    /// redraws the grade label and the material list; the menu list is not refreshed here.
    /// </summary>
    public void OnClickGradeBtn()
    {
        if (this.mSelSort == define.eItemGrade.NUM_OF_ITEMGRADE)
        {
            this.mSelSort = define.eItemGrade.NORMAL;
        }
        else
        {
            this.mSelSort++;
        }
        this.UpdateContents();
        InvenRefrigatorMaterialLayer.ins.UpdateContents();
    }

    public void OnClickIncCapacityBtn()
    {
        Text text = Framework.ins.GetText();
        User my = Framework.ins.GetMy();
        int refriCapacityBuyCount = my.GetRefriCapacityBuyCount();
        RefriCapacityCoastTable table = Framework.ins.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
        // Looks up the tier after the ones already bought; no profile means every tier is owned,
        // so it shows the maximum-capacity message instead of the purchase box.
        RefriCapacityCoastTable.Profile profile = table.GetProfile(refriCapacityBuyCount + 1);
        if (profile == null)
        {
            Framework.ins.PopMsgBox(text.m_Text.MAX_REFRI_CAPACITY, MsgBoxUI.eBtnType.OK, delegate
            {
                MsgBoxUI.ins.SetVisible(false);
            }, null);
        }
        else
        {
            // The purchase UI is reset and refilled before it becomes visible, so it shows current
            // data.
            UI ui = UiMgr.ins.Get(eUI.RefriCapBuyBoxUI);
            ui.ResetContents();
            ui.UpdateContents();
            ui.SetVisible(true);
        }
    }
}
