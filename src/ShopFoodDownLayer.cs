/*
 * Runs the bottom strip of the foodstuff shop: the grade filter button, the user's coin and cash,
 * the purchase quantity and the buy button. The material layer selects an ingredient and then
 * calls RefreshBuyInfo, which prices the current quantity and turns the buy button on or off. The
 * quantity is changed by clicks, or by holding a button, which Update repeats on a timer. A buy
 * click first checks refrigerator capacity and then hands the item and quantity to BuyBoxUI. A
 * grade click cycles mSelSort and makes the menu layer rebuild its list for that grade.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopFoodDownLayer : MonoBehaviour
{
    public static ShopFoodDownLayer ins;
    #region Member_Variable
    // 손은 그 하부 메뉴 그룹 iHide Flag 처리 하지 말고 로그인할 때 한번에 처리
    private int m_iBuyCount = 1;
    /// <summary>
    /// Repeat interval in seconds while an inc/dec button is held, once the m_StartTime delay has
    /// passed.
    /// </summary>
    private float m_tCheckTime = 0.1f;
    private float m_StartTime = 0.5f;
    /// <summary>
    /// Grade filter; the value define.eItemGrade.NUM_OF_ITEMGRADE is the extra step that the menu
    /// layer treats as showing every grade.
    /// </summary>
    private define.eItemGrade mSelSort;
    private UILabel m_pLeftCoin;
    private UILabel m_pLeftCash;
    private GameObject m_pCashSprite;
    private GameObject m_pGradeBtn;
    private GameObject m_pBuyBtn;
    private GameObject m_pBuyCountLayer;
    private UILabel m_pBuyCount;
    private bool m_isPressInc;
    private bool m_isPressDec;
    /// <summary>
    /// Time since the last auto-repeat step; only reset after a step fires.
    /// </summary>
    private float m_timeSpan;
    /// <summary>
    /// Time held so far; it is shared by the inc and dec buttons and zeroed on either release.
    /// </summary>
    private float m_timeSpan2;
    public int m_iHideFlag;
    static AlertMsgBoxUI.Callback_OnClick sg;
    #endregion
    public void Init()
    {
        // 처음 할 것
        ins = this;

        // 리소스를 읽어서 저장해둬야 할 변수
        m_pLeftCoin = Find.FindChildComponentLabel(gameObject, "LeftCoin");
        m_pLeftCash = Find.FindChildComponentLabel(gameObject, "LeftCash");
        m_pCashSprite = Find.FindChildObject(gameObject, "CashSprite");
        m_pBuyBtn = Find.FindChildObject(gameObject, "BuyBtn");
        m_pBuyCount = Find.FindChildComponentLabel(gameObject, "BuyCount");
        m_pBuyCountLayer = Find.FindChildObject(gameObject, "BuyCountLayer");
        m_pGradeBtn = Find.FindChildObject(gameObject, "GradeBtn");
    }

    public void UpdateContents()
    {
        // The bound is inclusive of NUM_OF_ITEMGRADE, so there is one child "_i" per grade plus
        // one for the all-grades state; only the child matching mSelSort is shown.
        for(int i=0; i<(int)define.eItemGrade.NUM_OF_ITEMGRADE+1; i++)
        {
            GameObject pObj = Find.FindChildObject(m_pGradeBtn, "_" + i);

            if((int)mSelSort == i)
                pObj.SetActive(true);
            else
                pObj.SetActive(false);
        }

        User pMy = Framework.ins.GetMy();
        m_pLeftCoin.text = Func.GetCommaNumber(pMy.GetCoin());
        m_pLeftCash.text = Func.GetCommaNumber(pMy.GetCash());

        // Any value other than 1 hides the cash amount and its icon, leaving only coin visible.
        if(m_iHideFlag != 1)
        {
            // 안보이는 코드를 넣으면 Check 단계에서 터짐
            m_pLeftCash.gameObject.SetActive(false);
            m_pCashSprite.SetActive(false);
        }
    }

    public void Update()
    {
        // Hold-to-repeat: nothing happens for the first 0.5 s, then a step fires each time more
        // than 0.1 s builds up, so a 1.0 s hold gives about four or five extra steps on top of the
        // click.
        if(m_isPressInc)
        {
            m_timeSpan2 += Time.deltaTime;
            if(m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += Time.deltaTime;
                if( m_timeSpan > m_tCheckTime)
                {
                    OnClickIncBtn();
                    m_timeSpan = 0.0f;
                }
            }
            
        }
        if(m_isPressDec)
        {
            m_timeSpan2 += Time.deltaTime;
            if(m_timeSpan2 > m_StartTime)
            {
                m_timeSpan += Time.deltaTime;
                if( m_timeSpan > m_tCheckTime)
                {
                    OnClickDecBtn();
                    m_timeSpan = 0.0f;
                }
            }
        }
    }

    public void SetBuyCount(int n) { m_iBuyCount = n; }
    public define.eItemGrade GetSelSort() { return mSelSort; }

    /// <summary>
    /// Same coin/cash refresh as in UpdateContents, without touching the grade buttons; called
    /// after a purchase response.
    /// </summary>
    public void RefreshLeftCoinCash()
    {
        User pMy = Framework.ins.GetMy();
        m_pLeftCoin.text = Func.GetCommaNumber(pMy.GetCoin());
        m_pLeftCash.text = Func.GetCommaNumber(pMy.GetCash());
    }

    public void EnableBuyButton(bool b)
    {
        m_pBuyBtn.GetComponent<UIButton>().isEnabled = b;
    }

    public void ShowBuyLayer(bool b)
    {
        m_pBuyCountLayer.SetActive(b);
        if(!b)
        {
            // Clears the price on the button so a hidden buy layer does not show a stale total.
            Find.FindChildComponentLabel(m_pBuyBtn, "Coin").text = "0";
        }
    }

    /// <summary>
    /// Reads the currently selected material, so the material layer must set its current index
    /// before calling this.
    /// </summary>
    public void RefreshBuyInfo()
    {
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ShopFoodMaterialLayer.MaterialElem pMaterial = ShopFoodMaterialLayer.ins.GetCurMaterialElem();
        ItemTable.Profile pProfile = cItemTable.GetProfile(pMaterial.m_iItemCode);

        UILabel pCoin = Find.FindChildComponentLabel(m_pBuyBtn, "Coin");
        // Total price is unit purchase price times quantity, e.g. 120 × 3 shows "360" with comma
        // grouping.
        pCoin.text = Func.GetCommaNumber(pProfile.purchase * m_iBuyCount);
        m_pBuyCount.text = m_iBuyCount.ToString();
        
        // A total above the user's coin turns the price red and disables buying; otherwise the
        // price is drawn in grey and buying is enabled.
        if(m_iBuyCount * pProfile.purchase > Framework.ins.GetMy().GetCoin())
        {
            pCoin.color = Color.red;
            EnableBuyButton(false);
        }
        else
        {
            pCoin.color = new Color(0.39607844f, 0.39607844f, 0.39607844f);
            EnableBuyButton(true);
        }

        // This grade check runs after the coin check, so its EnableBuyButton call is the one that
        // stands: DIA items are always disabled here and every other grade is enabled.
        if(pProfile.grade == define.eItemGrade.DIA)
        {
            ShopFoodGraphLayer.ins.ShowAdButton(true);
            EnableBuyButton(false);
        }
        else
        {
            ShopFoodGraphLayer.ins.ShowAdButton(false);
            EnableBuyButton(true);
        }
      
    }

    #region Event_Function_Driven
    public void OnClickBuyButton()
    {
        Text pText = Framework.ins.GetText();

        User pMy = Framework.ins.GetMy();
        ShopFoodMaterialLayer.MaterialElem elem = ShopFoodMaterialLayer.ins.GetCurMaterialElem();
        ItemTable cItemTable = Framework.ins.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile cItemPf = cItemTable.GetProfile(elem.m_iItemCode);
        

        // 구매하려할때, 냉장고 항목 구매에 대한 제한이 있는 것을 체크했습니다.
        // 실제 냉장고에 들어있는 개수와 구매하려하는 항목들의 개수가 초과되는 지 확인합니다.
        if(cItemPf.refrigator == true)
        {
            // Sums units of every inventory entry with a positive count whose item is stored in
            // the refrigerator.
            int tRefriItemCount = 0;
            Dictionary<int, InvenItem> IvenMap = pMy.GetInven();
            foreach(KeyValuePair<int, InvenItem> pInvenItem in IvenMap)
            {
                InvenItem pInven = pInvenItem.Value;
                if (pInven.m_sCount <= 0)
                    continue;
                
                ItemTable.Profile cRefriItemPf = cItemTable.GetProfile(pInven.m_iCode);
                if (cRefriItemPf.refrigator == false)
                    continue;
                
                tRefriItemCount += pInven.m_sCount;
            }

            int tRefriCapacity = define.DEFAULT_REFRI_CAPACITY;
            RefriCapacityCoastTable cRefriCapacityCoast = Framework.ins.GetSave(define.eSave.REFRI_CAPACITY_COAST) as RefriCapacityCoastTable;
            int tRefriCapacityCount = pMy.GetRefriCapacityBuyCount();
            // Capacity is the default plus whatever the capacity table grants for the number of
            // upgrades the user bought. For example, 18 stored plus 3 to buy against a capacity of
            // 20 gives 21 > 20, so the alert is shown.
            tRefriCapacity += cRefriCapacityCoast.GetTotalCapacity(tRefriCapacityCount);
            if (tRefriItemCount + m_iBuyCount > tRefriCapacity)
            {
                Framework.ins.PopAlertMsgBox(pText.m_Text.LACK_REFRI_CAPACITY, AlertMsgBoxUI.eBtnType.OK,
                                             delegate {
                                             // 버튼 눌렀을 때 창 끄기
                                             UiMgr.ins.SetVisible(eUI.AlertMsgBoxUI, false);
                                             // The container UI hides the nutrition graph while an
                                             // alert box is open, so the OK handler turns it back
                                             // on when it closes the alert.
                                             ShopFoodGraphLayer.ins.SetVisibleNutriGraph(true);
                                             
                                             return;
                                             }, null);
                return;
            }
        }


        // The buy box is reset, given the item and quantity, rebuilt and only then shown, so it
        // never appears with the previous purchase's data.
        BuyBoxUI pBuyBoxUI = UiMgr.ins.Get(eUI.BuyBoxUI) as BuyBoxUI;
        pBuyBoxUI.ResetContents();
        pBuyBoxUI.SetBuyInfo(elem.m_iItemCode, m_iBuyCount);
        pBuyBoxUI.UpdateContents();
        pBuyBoxUI.SetVisible(true);
    }

    public void OnClickIncBtn()
    {
        m_iBuyCount++;
        if(m_iBuyCount > define.MAX_BUY_AND_SELL_COUNT)
            m_iBuyCount = define.MAX_BUY_AND_SELL_COUNT;

        RefreshBuyInfo();
    }

    public void OnClickDecBtn()
    {
        m_iBuyCount--;
        if(m_iBuyCount < 1)
            m_iBuyCount = 1;

        RefreshBuyInfo();
    }

    public void OnPressIncBtn()
    {
        m_isPressInc = true;
    }
    public void OnReleaseIncBtn()
    {
        m_isPressInc = false;
        m_timeSpan2 = 0.0f;
    }

    public void OnPressDecBtn()
    {
        m_isPressDec = true;
    }
    public void OnReleaseDecBtn()
    {
        m_isPressDec = false;
        m_timeSpan2 =0.0f;
    }

    /// <summary>
    /// Cycles through the grades and then through NUM_OF_ITEMGRADE before wrapping back to NORMAL.
    /// The grade buttons are redrawn first, then the menu list is rebuilt for the new filter.
    /// </summary>
    public void OnClickGradeBtn()
    {
        if(mSelSort == define.eItemGrade.NUM_OF_ITEMGRADE) 
            mSelSort = define.eItemGrade.NORMAL;
        else
            mSelSort = mSelSort + 1;

        UpdateContents();
        ShopFoodMenuLayer.ins.OnChangeGrade();
    }
    #endregion
}
