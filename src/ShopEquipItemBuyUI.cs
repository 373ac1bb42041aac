/*
 * Builds a shop screen that browses costume items one at a time. UpdateContents filters the shop
 * equip table by the baby's sex into per-grade code lists, picks the entry at the selected grade
 * and index, places a costume baby model on a dummy anchor, and fills labels, star gauges and
 * buttons through RefreshItemInfo. The selected grade and index are shared state: OnClick changes
 * them and then calls UpdateContents again. Init must run before anything else because it caches
 * every widget. Buying goes through BuyBoxUI, diamond-grade items go through an ad button, and
 * network replies trigger refreshes or hide the cash display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopEquipItemBuyUI : UI
{
    private UILabel m_pLeftCoin;
    private UILabel m_pLeftCash;
    private GameObject m_pCashSprite;
    private UILabel m_pIncCash;

    private UISprite m_pItemIcon;
    private UILabel m_pItemName;
    private UILabel m_pItemDesc;
    private GameObject m_pBuyBtn;
    private GameObject m_pLeftBtn;
    private GameObject m_pRightBtn;

    private GameObject m_pMiddleLayer;
    private GaugeElem m_pHealthGuage	= new GaugeElem();
    private GaugeElem m_pIntGuage		= new GaugeElem();
    private GaugeElem m_pCharmGuage		= new GaugeElem();
    private GaugeElem m_pTenaGuage		= new GaugeElem();
    private GameObject m_pOwnMark;
    private GameObject m_pGradeBtn;

    private GameObject m_pAdBtn;
    private GameObject m_pNoItemMark;

    /// <summary>
    /// Any value other than 1 hides the cash label and its sprite, both in UpdateContents and when
    /// reply 169 arrives in OnRecv, which is where the value is set.
    /// </summary>
    public int m_iHideFlag;

    /// <summary>
    /// Anchors for the costume model, filled in order from BabyDummy1, BabyDummy2 and so on.
    /// UpdateContents uses index 0 for babies below GROWN_LV and index 1 otherwise.
    /// </summary>
    private List<GameObject> m_tDummy = new List<GameObject>();

    /// <summary>
    /// Position inside the selected grade list. The arrow buttons keep it between 0 and that list's
    /// count minus one, and a grade change or ResetContents sets it back to 0.
    /// </summary>
    private int m_iSelectedItemIndex;
    /// <summary>
    /// Costume model currently shown. It is destroyed before being replaced or when no item is
    /// selected.
    /// </summary>
    private Baby m_pCostumeBaby;

    private UILabel mOptionLabel;

    /// <summary>
    /// Keys run from 0 through NUM_OF_ITEMGRADE inclusive. Each grade key holds item codes of that
    /// grade, and the NUM_OF_ITEMGRADE key holds every code and serves as the all-grades list.
    /// UpdateContents rebuilds it from scratch on every call.
    /// </summary>
    Dictionary<define.eItemGrade, List<int>> m_tGradeEquip = new Dictionary<define.eItemGrade, List<int>>();
    /// <summary>
    /// Grade list being browsed, cycled by the grade button.
    /// </summary>
    define.eItemGrade m_eSelectedSort;

    /// <summary>
    /// One stat row: its container and the Foreground star objects in child order, where star index
    /// 0 comes from child _1.
    /// </summary>
    private class GaugeElem
    {
        public GameObject m_pContainer;
        public List<GameObject> m_tStar = new List<GameObject>();
    }

    #region system
    /// <summary>
    /// Caches child widgets by name. The dummy and star lists are appended rather than cleared, so
    /// calling Init twice on one instance would leave duplicate entries.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_pLeftCoin = Find.FindChildComponentLabel(this.gameObject, "LeftCoin");
        m_pLeftCash = Find.FindChildComponentLabel(this.gameObject, "LeftCash");
        m_pCashSprite = Find.FindChildObject(this.gameObject, "CashSprite");
        m_pIncCash = Find.FindChildComponentLabel(this.gameObject, "IncCash");
        m_pItemIcon = Find.FindChildComponentSprite(this.gameObject, "ItemIcon");
        m_pItemName = Find.FindChildComponentLabel(this.gameObject, "ItemName");
        m_pItemDesc = Find.FindChildComponentLabel(this.gameObject, "ItemDesc");
        mOptionLabel = Find.FindChildComponentLabel(this.gameObject, "OptionLabel");
        m_pBuyBtn = Find.FindChildObject(this.gameObject, "BuyBtn");
        m_pLeftBtn = Find.FindChildObject(this.gameObject, "LeftBtn");
        m_pRightBtn = Find.FindChildObject(this.gameObject, "RightBtn");
        m_pNoItemMark = Find.FindChildObject(this.gameObject, "NoItemMark");

        // 더미
        int idx = 0;
        // Collects BabyDummy1, BabyDummy2 and onward, stopping at the first missing number, so a
        // gap in the numbering leaves out every later dummy.
        while(true)
        {
            GameObject obj = Find.FindChildObject(this.gameObject, "BabyDummy" + (idx+1));
            if(null == obj)
                break;

            m_tDummy.Add(obj);
            ++idx;
        }

        m_pMiddleLayer = Find.FindChildObject(this.gameObject, "MiddleLayer");
        // 건강
        m_pHealthGuage.m_pContainer = Find.FindChildObject(this.gameObject, "HealthGauge");
        int cnt = 1;
        // Each of the four gauges uses the same numbered scan: children _1, _2 and onward until
        // one is missing, each adding its Foreground child as a star.
        while(true)
        {
            GameObject pObj = Find.FindChildObject(m_pHealthGuage.m_pContainer, "_" + cnt);
            if(null == pObj)
                break;

            GameObject star = Find.FindChildObject(pObj,  "Foreground");
            m_pHealthGuage.m_tStar.Add(star);
            ++cnt;
        }

        // 지능
        m_pIntGuage.m_pContainer = Find.FindChildObject(this.gameObject, "IntGauge");
        cnt = 1;
        while(true)
        {
            GameObject pObj = Find.FindChildObject(m_pIntGuage.m_pContainer, "_" + cnt);
            if(null == pObj)
                break;

            GameObject star = Find.FindChildObject(pObj,  "Foreground");
            m_pIntGuage.m_tStar.Add(star);
            ++cnt;
        }

        // 매력
        m_pCharmGuage.m_pContainer = Find.FindChildObject(this.gameObject, "CharmGauge");
        cnt = 1;
        while(true)
        {
            GameObject pObj = Find.FindChildObject(m_pCharmGuage.m_pContainer, "_" + cnt);
            if(null == pObj)
                break;

            GameObject star = Find.FindChildObject(pObj,  "Foreground");
            m_pCharmGuage.m_tStar.Add(star);
            ++cnt;
        }

        // 끈기
        m_pTenaGuage.m_pContainer = Find.FindChildObject(this.gameObject, "TenaGauge");
        cnt = 1;
        while(true)
        {
            GameObject pObj = Find.FindChildObject(m_pTenaGuage.m_pContainer, "_" + cnt);
            if(null == pObj)
                break;

            GameObject star = Find.FindChildObject(pObj,  "Foreground");
            m_pTenaGuage.m_tStar.Add(star);
            ++cnt;
        }

        m_pOwnMark = Find.FindChildObject(m_pMiddleLayer,  "OwnMark");
		m_pGradeBtn = Find.FindChildObject(this.gameObject, "GradeBtn");

        m_pAdBtn = Find.FindChildObject(this.gameObject, "AdViewBtn");
    }

    /// <summary>
    /// Returns to the first item of NORMAL and drops the costume model. It does not rebuild the
    /// lists or touch widgets, so UpdateContents must follow for the view to match.
    /// </summary>
    public override void ResetContents()
    {
        m_iSelectedItemIndex = 0;

        if(null != m_pCostumeBaby)
        {
            m_pCostumeBaby.Destroy();
            m_pCostumeBaby = null;
        }

        m_eSelectedSort = define.eItemGrade.NORMAL;
    }

    protected override void OnUpdate(float dt)
    {
        
    }
    #endregion

    #region framework
    public override void UpdateContents()
    {
        base.UpdateContents();

        // 검사
        if(1 != m_iHideFlag)
        {
            // The cash display stays hidden unless the hide flag is exactly 1.
            m_pLeftCash.gameObject.SetActive(false);
            m_pCashSprite.SetActive(false);
        }

        User pMy = m_pFW.GetMy();
        BabyProfile pBabyPf = pMy.GetBabyProfile();

        // 등급에 맞는 것들 추출
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ShopEquipItemTable pShopEquipItemTable = m_pFW.GetSave(define.eSave.SHOP_EQUIP_ITEM) as ShopEquipItemTable; 

        // Refilling on every call keeps the lists in step with the tables and the baby's sex. The
        // selected index is not adjusted, so an index past the new list end produces the no-item
        // view.
        m_tGradeEquip.Clear();
        for(int i=0; i<=(int)define.eItemGrade.NUM_OF_ITEMGRADE; ++i)
        {
            List<int> pList = new List<int>();

            m_tGradeEquip.Add((define.eItemGrade)i, pList);
        }

        List<int> pListAll = m_tGradeEquip[define.eItemGrade.NUM_OF_ITEMGRADE];

        var pIter = pShopEquipItemTable.GetIterator();
        while(pIter.MoveNext())
        {
            ShopEquipItemTable.Profile pPf = pIter.Current.Value;

            // 꾸미기 아이템의 성별과 아기의 성별이 맞지 않는 경우 컨티뉴
            switch((define.eSex)pPf.sex)
            {
                // Items marked MALE or FEMALE are skipped unless they match the baby's sex, while
                // any other sex value falls to default and is listed for both. The continue inside
                // the switch moves on to the next iterator entry.
                case define.eSex.MALE:
                    {
                        if(define.eSex.MALE != pBabyPf.m_eSex)
                            continue;
                    }
                    break;
                case define.eSex.FEMALE:
                    {
                        if(define.eSex.FEMALE != pBabyPf.m_eSex)
                            continue;
                    }
                    break;
                default:
                    break;
            }

            // The grade comes from the general item table, not the shop table, so each shop
            // entry's code is looked up there as well.
            ItemTable.Profile pItemPf = pItemTable.GetProfile(pPf.code);

            define.eItemGrade eig = pItemPf.grade;
            List<int> pList = m_tGradeEquip[eig];
            pList.Add(pItemPf.code);

            // Every kept item also goes into the all-grades list, in table iteration order.
            pListAll.Add(pItemPf.code);
        }

        m_pLeftCoin.text = Func.GetCommaNumber(pMy.GetCoin());
        m_pLeftCash.text = Func.GetCommaNumber(pMy.GetCash());
        // Only the grade button child _i whose number equals the selected sort is shown. With the
        // sort at NUM_OF_ITEMGRADE, only the child with that number is active.
        for(int i=0; i<=(int)define.eItemGrade.NUM_OF_ITEMGRADE; ++i)
        {
            GameObject pObj = Find.FindChildObject(m_pGradeBtn, "_" + i);
            if((int)m_eSelectedSort == i)
            {
                pObj.SetActive(true);
            }
            else
            {
                pObj.SetActive(false);
            }
        }

        ShopEquipItemTable.Profile pEquipItemPf = GetShopEquipItemProfileFrom(m_eSelectedSort, m_iSelectedItemIndex, pBabyPf.m_eSex);

        // 코스튬 아이템 갱신
        if(null != pEquipItemPf)
        {
            int iMyBabyLv = pMy.GetLv();
            // LoadCostumeBaby is called on every refresh, even when the item has not changed. The
            // previous model is destroyed only after the new one has been parented and positioned.
            Baby pBaby = m_pFW.LoadCostumeBaby(iMyBabyLv, pBabyPf.m_eSex, pEquipItemPf.code);
            if(null == pBaby)
            {
                Debug.LogError("if(null == pBaby)");
                return;
            }

            Func.ChangeLayer(pBaby.GetContainer(), LayerMask.NameToLayer("UI"));

            // 1.5개월 미만, 넘어가면 더미 2번
            int iDummIndex = 0;
            // Example: a level below GROWN_LV goes on BabyDummy1 (index 0), and any higher level
            // goes on BabyDummy2 (index 1).
            if(iMyBabyLv < define.GROWN_LV)
            {
                iDummIndex = 0;
            }
            else
            {
                iDummIndex = 1;
            }


            // With fewer than two dummies, a grown baby fails here, and the method returns before
            // the old model or the item info change.
            if(iDummIndex < 0 || iDummIndex >= m_tDummy.Count)
            {
                Debug.LogError("if(iDummIndex < 0 || iDummIndex >= m_tDummy.Count)");
                return;
            }

            GameObject pDummy = m_tDummy[iDummIndex];

            // The local transform is zeroed after parenting so the model sits exactly on the dummy
            // at unit scale.
            pBaby.SetParent(pDummy.transform);
            pBaby.SetLocalPosition(Vector3.zero);
            pBaby.SetLocalRotation(Quaternion.identity);
            pBaby.SetLocalScale(Vector3.one);

            if(null != m_pCostumeBaby)
                m_pCostumeBaby.Destroy();

            pBaby.GetContainer().GetComponent<Animation>().enabled = false;
            pBaby.GetContainer().GetComponent<Animation>().enabled = true;
            pBaby.PlayAni(define.eAni.IDLE_0, true, true);
            m_pCostumeBaby = pBaby;

            // ui 갱신
            ItemTable.Profile pItemPf = pItemTable.GetProfile(pEquipItemPf.code);
            RefreshItemInfo(pItemPf);
        }
        else
        {
            // No entry exists at this grade and index, so the model is removed and the panel
            // switches to its empty state.
            if(null != m_pCostumeBaby)
            {
                m_pCostumeBaby.Destroy();
                m_pCostumeBaby = null;
            }

            RefreshItemInfo(null);
        }
    }

    /// <summary>
    /// Maps a grade and index to a shop profile through m_tGradeEquip. Returns null for an unknown
    /// grade or an index outside 0 to count minus one, which callers treat as no item. It relies on
    /// UpdateContents having filled the lists.
    /// </summary>
    private ShopEquipItemTable.Profile GetShopEquipItemProfileFrom(define.eItemGrade eig, int iSelectedItemIndex, define.eSex es)
    {
        if(false == m_tGradeEquip.ContainsKey(eig))
        {
            return null;
        }

        List<int> pList = m_tGradeEquip[eig];
        if(iSelectedItemIndex < 0 || pList.Count <= iSelectedItemIndex)
        {
            return null;
        }

        int iItemCode = pList[iSelectedItemIndex];

        ShopEquipItemTable pShopEquipItemTable = m_pFW.GetSave(define.eSave.SHOP_EQUIP_ITEM) as ShopEquipItemTable;
        ShopEquipItemTable.Profile pShopEquipItemPf = pShopEquipItemTable.GetProfile(iItemCode);

        return pShopEquipItemPf;
    }

    /// <summary>
    /// Fills the detail panel for one item. With null it shows the empty state: every detail widget
    /// hidden, the buy button disabled with its Deactive look, and a price of 0. The ownership
    /// checks at the end settle the buy button's final state and override earlier isEnabled
    /// assignments.
    /// </summary>
    private void RefreshItemInfo(ItemTable.Profile pf)
    {
        if(null == pf)
        {
            m_pItemName.gameObject.SetActive(false);
            m_pItemDesc.gameObject.SetActive(false);
            mOptionLabel.gameObject.SetActive(false);
            m_pItemIcon.gameObject.SetActive(false);
            m_pIncCash.gameObject.SetActive(false);

            m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
            Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
            Find.FindChildComponentLabel(m_pBuyBtn, "Coin").text = "0";
            m_pMiddleLayer.SetActive(false);
            m_pNoItemMark.SetActive(true);
            return;
        }

        if(false == m_pItemName.gameObject.activeSelf)
            m_pItemName.gameObject.SetActive(true);

        if(false == m_pItemDesc.gameObject.activeSelf)
            m_pItemDesc.gameObject.SetActive(true);

        if(false == mOptionLabel.gameObject.activeSelf)
            mOptionLabel.gameObject.SetActive(true);

        if(false == m_pItemIcon.gameObject.activeSelf)
            m_pItemIcon.gameObject.SetActive(true);

        if(false == m_pIncCash.gameObject.activeSelf)
            m_pIncCash.gameObject.SetActive(true);

        m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
        Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
        Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);
        m_pNoItemMark.SetActive(false);

        if(false == m_pMiddleLayer.activeSelf)
            m_pMiddleLayer.SetActive(true);

        m_pItemName.text = pf.name;
        m_pItemDesc.text = pf.desc;

        int iOptionPercent = 0;
        // Fixed option percent per grade: NORMAL 1, BRONZE 2, SILVER 3, GOLD 5, DIA 10. Any other
        // grade leaves 0.
        switch(pf.grade)
        {
            case define.eItemGrade.NORMAL:iOptionPercent = 1;break;
            case define.eItemGrade.BRONZE:iOptionPercent = 2;break;
            case define.eItemGrade.SILVER:iOptionPercent = 3;break;
            case define.eItemGrade.GOLD:iOptionPercent = 5;break;
            case define.eItemGrade.DIA:iOptionPercent = 10;break;
        }
        mOptionLabel.text = "전체 속성치 " + iOptionPercent + "% 증가";

        // The extra cash line appears only for a positive add_cash, shown with a leading plus
        // through GetCommaNumber.
        if(pf.add_cash > 0)
        {
            m_pIncCash.gameObject.SetActive(true);
            m_pIncCash.text = "+" + Func.GetCommaNumber(pf.add_cash);
        }
        else
        {
            m_pIncCash.gameObject.SetActive(false);
        }

        EquipItemTable pEquipItemTable = m_pFW.GetSave(define.eSave.EQUIP_ITEM) as EquipItemTable;
        EquipItemTable.Profile pEquipItemPf = pEquipItemTable.GetProfile(pf.code);
        // Without an entry in the equip table, the stat gauges are hidden entirely.
        if(null == pEquipItemPf)
        {
            m_pMiddleLayer.SetActive(false);
        }
        else
        {
            m_pMiddleLayer.SetActive(true);

            // All four gauges light the same stars from the grade's integer value. Star i is on
            // when i <= grade, so a grade value of 2 lights stars 0, 1 and 2 and turns off the
            // rest.
            int iGrade = (int)pf.grade;
            for(int i=0; i<m_pHealthGuage.m_tStar.Count; ++i)
            {
                if(i <= iGrade)
                {
                    m_pHealthGuage.m_tStar[i].SetActive(true);
                }
                else
                {
                    m_pHealthGuage.m_tStar[i].SetActive(false);
                }
            }

            for(int i=0; i<m_pIntGuage.m_tStar.Count; ++i)
            {
                if(i <= iGrade)
                {
                    m_pIntGuage.m_tStar[i].SetActive(true);
                }
                else
                {
                    m_pIntGuage.m_tStar[i].SetActive(false);
                }
            }

            for(int i=0; i<m_pCharmGuage.m_tStar.Count; ++i)
            {
                if(i <= iGrade)
                {
                    m_pCharmGuage.m_tStar[i].SetActive(true);
                }
                else
                {
                    m_pCharmGuage.m_tStar[i].SetActive(false);
                }
            }

            for(int i=0; i<m_pTenaGuage.m_tStar.Count; ++i)
            {
                if(i <= iGrade)
                {
                    m_pTenaGuage.m_tStar[i].SetActive(true);
                }
                else
                {
                    m_pTenaGuage.m_tStar[i].SetActive(false);
                }
            }
        }

        UIAtlas pIconAtlas = m_pFW.GetAtlasFromItemIconName(pf.icon);
        // When no atlas owns the icon name, this falls back to sprite i0 on the icon's current
        // atlas.
        if(null == pIconAtlas)
        {
            m_pItemIcon.spriteName = "i0";
        }
        else
        {
            m_pItemIcon.atlas = pIconAtlas;
            m_pItemIcon.spriteName = pf.icon;
        }


        // Diamond items are not bought directly. The ad button appears, the buy button starts
        // disabled, and OnFinishLandatixAd is what enables it again.
        if(pf.grade == define.eItemGrade.DIA)
        {
            m_pAdBtn.SetActive(true);
            
            User pMy = m_pFW.GetMy();
            ItemCoolTime pItemCool = pMy.GetItemCoolTimeFrom(pf.code);

            // With no cooldown record, or one in any category other than ITEMCOOL_BUY, the ad
            // button stays toggled on and clickable. An ITEMCOOL_BUY record turns it off and
            // disables its collider and scale tween.
            if(null == pItemCool)
            {
                UIToggle pT = m_pAdBtn.GetComponent<UIToggle>();
                pT.instantTween = true;
                pT.Set(true, true);
                m_pAdBtn.GetComponent<BoxCollider>().enabled = true;
                m_pAdBtn.GetComponent<TweenScale>().enabled = true;
            }
            else
            {
                if(pItemCool.m_eIcc == define.eItemCooltimeCategory.ITEMCOOL_BUY)
                {
                    UIToggle pT = m_pAdBtn.GetComponent<UIToggle>();
                    pT.instantTween = true;
                    pT.Set(false, true);
                    m_pAdBtn.GetComponent<BoxCollider>().enabled = false;
                    m_pAdBtn.GetComponent<TweenScale>().enabled = false;
                }
                else
                {
                    UIToggle pT = m_pAdBtn.GetComponent<UIToggle>();
                    pT.instantTween = true;
                    pT.Set(true, true);
                    m_pAdBtn.GetComponent<BoxCollider>().enabled = true;
                    m_pAdBtn.GetComponent<TweenScale>().enabled = true;
                }
            }

            m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
            m_pAdBtn.SetActive(false);
        }


        // 구매 비용 나타내기
        UILabel pUsedCoin = Find.FindChildComponentLabel(m_pBuyBtn, "Coin");
        pUsedCoin.text = Func.GetCommaNumber(pf.purchase);

        // 가지고 있는 아이템인지 표시
        User pUser = m_pFW.GetMy();
        // Ownership decides the final button state. Owned items are never buyable, unowned DIA
        // items stay disabled pending the ad, and other unowned items are buyable only when coin
        // covers the price.
        bool bIsExistItem = pUser.IsExistItemFromInven(pf.code);
        if(true == bIsExistItem)
        {
            m_pOwnMark.SetActive(true);

            m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;

            // A price above the current coin turns red even when the item is owned.
            if(pf.purchase > pUser.GetCoin())
            {
                pUsedCoin.color = Color.red;
            }

            Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
            Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
        }
        else
        {
            m_pOwnMark.SetActive(false);
            m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;

            Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
            Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);

            if(pf.grade == define.eItemGrade.DIA)
            {
                m_pAdBtn.SetActive(true);
                m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
                Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
                Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);

                // 코인 갯수 표시
                if(pf.purchase > pUser.GetCoin())
                {
                    pUsedCoin.color = Color.red;
                }
            }
            else
            {
                m_pAdBtn.SetActive(false);
                m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;

                // 코인 갯수 표시
                if(pf.purchase > pUser.GetCoin())
                {
                    // Example: a price of 1200 with 1000 coin turns the price red and disables
                    // buying. With 1200 coin or more, the price gets the grey color and buying
                    // stays enabled.
                    pUsedCoin.color = Color.red;
                    m_pBuyBtn.GetComponent<UIButton>().isEnabled = false;
                    Find.FindChildObject(m_pBuyBtn, "Active").SetActive(false);
                    Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(true);
                }
                else
                {
                    pUsedCoin.color = new Color(0.39607843f,0.39607843f,0.39607843f);
                    m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
                    Find.FindChildObject(m_pBuyBtn, "Active").SetActive(true);
                    Find.FindChildObject(m_pBuyBtn, "Deactive").SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Re-enables the buy button for whichever item is shown, without rechecking ownership, coin or
    /// grade.
    /// </summary>
    public override void OnFinishLandatixAd()
    {
        m_pBuyBtn.GetComponent<UIButton>().isEnabled = true;
    }

    public override void OnClick(GameObject over)
    {
        if(over == m_pBuyBtn)
        {
            Text pText = m_pFW.GetText();
            User pUser = m_pFW.GetMy();

            BabyProfile pBabyPf = pUser.GetBabyProfile();

            // Looks up the same grade and index the panel shows, so it matches the display only if
            // UpdateContents has run since the lists last changed.
            ShopEquipItemTable.Profile pShopEquipPf
                = GetShopEquipItemProfileFrom(m_eSelectedSort, m_iSelectedItemIndex, pBabyPf.m_eSex);

            if(null == pShopEquipPf)
            {
                Debug.LogError("if(null == pEquipItemPf)");
                return;
            }

            bool bIsExistItem = pUser.IsExistItemFromInven(pShopEquipPf.code);
            if(true == bIsExistItem)
            {
                // If the item is already owned, a message box opens with one OK button that only
                // hides the box, and no purchase starts.
                m_pFW.PopMsgBox(pText.m_Text.OWN_COSTUME_ITEM,
                    MsgBoxUI.eBtnType.OK,
					(MsgBoxUI.Callback_OnClick)delegate () {
                            MsgBoxUI.ins.SetVisible(false);
                    },
                    null);
                return;
            }

            // Hands the item code with quantity 1 to the shared BuyBoxUI, resetting it first and
            // updating it before it is shown.
            BuyBoxUI pBuyUI = UiMgr.ins.Get(eUI.BuyBoxUI) as BuyBoxUI;
            pBuyUI.ResetContents();
            pBuyUI.SetBuyInfo(pShopEquipPf.code, 1);
            pBuyUI.UpdateContents();
            pBuyUI.SetVisible(true);
        }
        else if(over == m_pLeftBtn)
        {
            // The left arrow stops at the first item: from index 0 it becomes -1, snaps back to 0
            // and returns without refreshing.
            --m_iSelectedItemIndex;

            if(m_iSelectedItemIndex < 0)
            {
                m_iSelectedItemIndex = 0;
                return;
            }

            UpdateContents();
        }
        else if(over == m_pRightBtn)
        {
            // The right arrow stops at the last item of the current grade list. An empty list
            // keeps the index at 0 and skips the refresh.
            int iSize = m_tGradeEquip[m_eSelectedSort].Count;
            ++m_iSelectedItemIndex;

            if(m_iSelectedItemIndex >= iSize)
            {
                --m_iSelectedItemIndex;
                return;
            }

            UpdateContents();
        }
        else if(over == m_pGradeBtn)
        {
            // 버튼 index 초기화
            m_iSelectedItemIndex = 0;

            // The grade button steps one value up each press, from NORMAL through NUM_OF_ITEMGRADE
            // (the all-grades list), then wraps back to NORMAL.
            if(m_eSelectedSort == define.eItemGrade.NUM_OF_ITEMGRADE)
            {
                m_eSelectedSort = define.eItemGrade.NORMAL;
            }
            else
            {
                int iSelecteItemGrade = (int)m_eSelectedSort;
                ++iSelecteItemGrade;
                m_eSelectedSort = (define.eItemGrade)iSelecteItemGrade;
            }

            UpdateContents();
        }
        else if(over == m_pAdBtn)
        {
            // Checks that the index is inside the current list before reading the code.
            if(m_iSelectedItemIndex < 0 || m_iSelectedItemIndex >= m_tGradeEquip[m_eSelectedSort].Count)
                return;

            List<int> listProfile = m_tGradeEquip[m_eSelectedSort];
            int code = listProfile[m_iSelectedItemIndex];
            ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
            ItemTable.Profile pItemPf = pItemTable.GetProfile(code);

            // Only diamond-grade items start the ad flow.
            if(define.eItemGrade.DIA != pItemPf.grade)
                return;

            {
                UIToggle pToggle = m_pAdBtn.GetComponent<UIToggle>();
                // The toggle is switched off through the delay sequence with zero delay rather
                // than directly. The collider and tween are disabled at once, so the button takes
                // no further clicks until a refresh re-enables them.
                m_pFW.GetDelaySequence().Add(0, 0f, delegate() {
                    pToggle.instantTween = true;
                    pToggle.Set(false, true);
                }, null, null);
            }
            m_pAdBtn.GetComponent<BoxCollider>().enabled = false;
            m_pAdBtn.GetComponent<TweenScale>().enabled = false;

            User pMy = m_pFW.GetMy();

            // Appends the user id as the memid query parameter and opens the result in the system
            // browser through Application.OpenURL.
            string url = pItemPf.ad_url + "?memid=" + pMy.GetId();

            //opening the browser
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// Reacts only to group 1. Message 25 rebuilds the view. Message 169 with a zero result stores
    /// m_iLandatixAd as the hide flag and hides the cash display when that flag is not 1. All other
    /// groups and messages are ignored.
    /// </summary>
    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        if(1 != bGroup)
            return;

        switch(bMsg)
        {
            case 25:
                {
                    UpdateContents();
                    break;
                }
            case 169:
                {
                    res_apple_btn_show_s_u pRecv = pRes as res_apple_btn_show_s_u;

                    if(0 == (int)pRecv.m_eRes)
                    {
                        m_iHideFlag = pRecv.m_iLandatixAd;

                        if(1 != m_iHideFlag)
                        {
                            m_pLeftCash.gameObject.SetActive(false);
                            m_pCashSprite.SetActive(false);
                        }
                    }

                }
                break;
            default:
                break;
        }
    }

    protected override void OnVisible(bool Is)
    {
        if(Is)
        {
        }
    }
    #endregion
}
