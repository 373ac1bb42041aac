/*
 * Costume picker that lets the player page through owned costumes on a preview baby and equip one.
 * UpdateContents builds the list of eligible costume codes from the inventory and shows the first.
 * Left and right wrap through the list, and each step loads a fresh preview model under a dummy
 * anchor and labels it with name, grade and stat bonus. OK sends an equip-change request, and on
 * the response OnRecv reloads the main baby and refreshes the baby room screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothSetUI : UI
{
    private GameObject m_pOkBtn = null;
    private GameObject m_pCloseBtn = null;
    private GameObject m_pLeftBtn = null;
    private GameObject m_pRightBtn = null;
    private UILabel m_pClothName = null;
    private UILabel mOptionLabel = null;

    /// <summary>
    /// Preview anchors BabyDummy1, BabyDummy2 and so on, collected in order until a name is
    /// missing. Index 0 is used below GROWN_LV and index 1 from it on, so at least two are needed.
    /// </summary>
    private List<GameObject> m_tDummy = new List<GameObject>();

    private int m_iCurrCostumeIndex = 0;

    /// <summary>
    /// Costume item codes offered in the picker; -1 stands for wearing no costume.
    /// </summary>
    private List<int> m_tOwnCostume = new List<int>();

    /// <summary>
    /// Preview model currently shown; it is destroyed when replaced and in ResetContents.
    /// </summary>
    private Baby m_pCostumeBaby = null;

    public override void Init()
    {
        base.Init();

        m_pOkBtn = Find.FindChildObject(gameObject, "OkBtn");
        m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
        m_pLeftBtn = Find.FindChildObject(gameObject, "LeftBtn");
        m_pRightBtn = Find.FindChildObject(gameObject, "RightBtn");
        m_pClothName = Find.FindChildComponentLabel(gameObject, "ClothName");

		mOptionLabel = Find.FindChildComponentLabel(gameObject, "OptionLabel");
        
		int iIndex = 0;
        while(true)
        {
            GameObject pDummy = Find.FindChildObject(gameObject, "BabyDummy" + (iIndex + 1));
            if(null == pDummy)
            {
                break;
            }

            m_tDummy.Add(pDummy);

            ++iIndex;
        }
    } // public override void Init() //

    public override void ResetContents()
    {
        m_iCurrCostumeIndex = 0;

        if(null != m_pCostumeBaby)
        {
            m_pCostumeBaby.Destroy();
            m_pCostumeBaby = null;
        }
    } // public override void ResetContents() //
    protected override void OnUpdate( float dt ) { } // protected override void OnUpdate( float dt ) //

    /// <summary>
    /// Wraps forward, e.g. with 3 entries index 2 goes to 0. With 1 entry it stays 0, and with none
    /// it returns -1 without touching the index.
    /// </summary>
    private int GetNextCostumeIndex()
    {
        if(0 >= m_tOwnCostume.Count)
        {
            return -1;
        }

        ++m_iCurrCostumeIndex;
        if(m_iCurrCostumeIndex >= m_tOwnCostume.Count)
        {
            m_iCurrCostumeIndex = 0;
        }

        return m_iCurrCostumeIndex;
    } // private int GetNextCostumeIndex() //

    /// <summary>
    /// Wraps backward, e.g. with 3 entries index 0 goes to 2; an empty list returns -1.
    /// </summary>
    private int GetPrevCostumeIndex()
    {
        if(0 >= m_tOwnCostume.Count)
        {
            return -1;
        }

        --m_iCurrCostumeIndex;
        if(0 > m_iCurrCostumeIndex)
        {
            m_iCurrCostumeIndex = m_tOwnCostume.Count - 1;
        }

        return m_iCurrCostumeIndex;
    } // private int GetPrevCostumeIndex() //

    /// <summary>
    /// Loads a new preview for the entry at iCostumeIndex, moves it onto the UI layer under the
    /// age-matched anchor, then destroys the old preview before storing the new one.
    /// </summary>
    private void RefreshCostume(int iCostumeIndex)
    {
        if(0 >= m_tOwnCostume.Count)
        {
            return;
        }

        User pUser = m_pFW.GetMy();
        int iUserLv = pUser.GetLv();
        BabyProfile pBabyProfile = pUser.GetBabyProfile();
        int iCostumeItemCode = m_tOwnCostume[iCostumeIndex];

        Baby pBaby = m_pFW.LoadCostumeBaby(iUserLv, pBabyProfile.m_eSex, iCostumeItemCode);
        // A null model leaves the previous preview and its labels in place.
        if(null == pBaby)
        {
            Debug.LogError("if(null == pBaby)");
            return;
        }

        // 레이어 변경!
        Func.ChangeLayer(pBaby.GetContainer(), LayerMask.NameToLayer("UI"));

        int iDummyNumber = 0;
        if(define.GROWN_LV > iUserLv)
        {
            iDummyNumber = 0;
        }
        else
        {
            iDummyNumber = 1;
        }

        GameObject pDummy = m_tDummy[iDummyNumber];
        pBaby.SetParent(pDummy.transform);
        pBaby.SetLocalPosition(Vector3.zero);
        pBaby.SetLocalRotation(Quaternion.identity);
        pBaby.SetLocalScale(Vector3.one);

        if(m_pCostumeBaby != null)
        {
            m_pCostumeBaby.Destroy();
        }

        // 애니메이션 갱신
        // 아기 옷이 갱신 되면서, 애니메이션이 사라지니..
        // 재생성해 줘야 해.
        pBaby.GetContainer().GetComponent<Animation>().enabled = false;
        pBaby.GetContainer().GetComponent<Animation>().enabled = true;

        pBaby.PlayAni(define.eAni.IDLE_0, true, true);

        m_pCostumeBaby = pBaby;

        Text pText = m_pFW.GetText();
        ItemTable pItemTable = m_pFW.GetSave(define.eSave.ITEM) as ItemTable;
        ItemTable.Profile pProfile = pItemTable.GetProfile(iCostumeItemCode);

        // A code with no item profile, such as -1 for no costume, shows the default cloth name and
        // hides the bonus label.
        if(null == pProfile)
        {
            // 기본 복장
            m_pClothName.text = pText.m_Text.DEFAULT_CLOTH;
			mOptionLabel.gameObject.SetActive(false);
            return;
        }

        string szName = string.Empty;
        // An unlisted grade leaves the grade text empty.
        switch(pProfile.grade)
        {
            case define.eItemGrade.NORMAL: szName = pText.m_Text.GRADE_NORMAL; break;
            case define.eItemGrade.BRONZE: szName = pText.m_Text.GRADE_BRONZE; break;
            case define.eItemGrade.SILVER: szName = pText.m_Text.GRADE_SILVER; break;
            case define.eItemGrade.GOLD: szName = pText.m_Text.GRADE_GOLD; break;
            case define.eItemGrade.DIA: szName = pText.m_Text.GRADE_DIA; break;
        }

        m_pClothName.text = pProfile.name + "(" + szName + ")";

        int destValue = 0;

        // Bonus percent per grade: a GOLD costume shows 5, and an unlisted grade shows 0.
        switch (pProfile.grade)
        {
            case define.eItemGrade.NORMAL: destValue = 1; break;
            case define.eItemGrade.BRONZE: destValue = 2; break;
            case define.eItemGrade.SILVER: destValue = 3; break;
            case define.eItemGrade.GOLD: destValue = 5; break;
            case define.eItemGrade.DIA: destValue = 10; break;
        }

		mOptionLabel.gameObject.SetActive(true);
		mOptionLabel.text = "전체 속성치 " + destValue + "% 증가";
    } // private void RefreshCostume(int iCostumeIndex) //

    public override void UpdateContents()
    {
        base.UpdateContents();

        User pUser = m_pFW.GetMy();
        BabyProfile pBabyProfile = pUser.GetBabyProfile();

        // The list is rebuilt from scratch on every call, so it follows the current inventory and
        // the costume now worn.
        m_tOwnCostume.Clear();

        EquipItemTable pEquipItemTable = m_pFW.GetSave(define.eSave.EQUIP_ITEM) as EquipItemTable;
        for(int iIndex = 0; iIndex < pEquipItemTable.GetCount(); ++iIndex)
        {
            EquipItemTable.Profile pProfile = pEquipItemTable.GetProfileFromIndex(iIndex);
            InvenItem pInvenItem = pUser.GetItemFromInven(pProfile.code);
            if(null == pInvenItem)
            {
                continue;
            }

            // 남이 장착한 추가 아이템이 아니면!
            // (한 명만 장착하므로~!)
            if(pBabyProfile.m_iEquipCostume == pInvenItem.m_iCode)
            {
                // Leaving out the worn costume means the list only offers actual changes.
                continue;
            }

            // 남녀 공용
            if(2 == pProfile.sex)
            {
            }
            else if(pProfile.sex != (int)pBabyProfile.m_eSex)
            {
                // Any sex value other than 2 must equal the baby's sex as an int for the costume
                // to be offered.
                continue;
            }

            m_tOwnCostume.Add(pInvenItem.m_iCode);
        }

        // 벗음 상태도 한번 보여줘!
        if(-1 != pBabyProfile.m_iEquipCostume)
        {
            // Added last, so pressing left from the first entry reaches the no-costume choice.
            m_tOwnCostume.Add(-1);
        }

        m_iCurrCostumeIndex = 0;
        // Always starts from the first entry; with an empty list RefreshCostume returns at once
        // and no preview is built.
        RefreshCostume(m_iCurrCostumeIndex);
    } // public override void UpdateContents() //

    public override void OnClick( GameObject over )
    {
        if(m_pOkBtn == over)
        {
            // 해당 복장 장착 요청.
            // 성공시 창 닫기!

            if(0 >= m_tOwnCostume.Count)
            {
                return;
            }

            // The left and right handlers can set the index to -1 only when the list is empty, and
            // the check above returns first in that case.
            int iEquipCostume = m_tOwnCostume[m_iCurrCostumeIndex];

            User pUser = m_pFW.GetMy();
            BabyProfile pBabyProfile = pUser.GetBabyProfile();

            // 같은 장비 선택.. 리턴!
            if(pBabyProfile.m_iEquipCostume == iEquipCostume)
            {
                SetVisible(false);
                return;
            }

            WebNetExtend pWebNet = m_pFW.GetWebNet();
            req_equip_change_u_s pSend = req_equip_change_u_s.GetInstance();

            pSend.m_pAccount = Preference.GetAccountId();
            pSend.m_pPassword = Preference.GetAccountPw();
            pSend.m_iEquipItemCode = iEquipCostume;
            pSend.m_eEquip = define.eEquip.COSTUME;
            // The wait screen stays up until OnRecv gets the equip-change response.
            pWebNet.Send_req_equip_change_u_s(pSend);

            UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
        }
        else if(m_pCloseBtn == over)
        {
            SetVisible(false);
        }
        else if(m_pLeftBtn == over)
        {
            int iBefore = m_iCurrCostumeIndex;

            m_iCurrCostumeIndex = GetPrevCostumeIndex();
            // An unchanged index, as with a single entry, skips reloading the same preview.
            if(iBefore == m_iCurrCostumeIndex)
            {
                return;
            }

            RefreshCostume(m_iCurrCostumeIndex);
        }
        else if(m_pRightBtn == over)
        {
            int iBefore = m_iCurrCostumeIndex;

            m_iCurrCostumeIndex = GetNextCostumeIndex();
            if(iBefore == m_iCurrCostumeIndex)
            {
                return;
            }

            RefreshCostume(m_iCurrCostumeIndex);
        }
    } // public override void OnClick( GameObject over ) //

    protected override void OnVisible( bool Is )
    {
        if(true == Is)
        {
            GetComponentInChildren<UITransformAnimation>().enabled = true;
        }
    } // protected override void OnVisible( bool Is ) //

    public override void OnRecv( byte bGroup, byte bMsg, protocol pRes )
    {
        if( (byte)define.eGroup.GAME != bGroup )
        {
            return;
        }

        // 아기 복장 변경을 호출하면...
        if(prot.ru.game.PROT_RES_EQUIP_CHANGE == bMsg)
        {
            SetVisible(false);
            UiMgr.ins.SetVisible(eUI.NetWaitUI, false);

            User pUser = m_pFW.GetMy();
            BabyProfile pBabyProfile = pUser.GetBabyProfile();

            int iLv = pUser.GetLv();

            // Rebuilds the main baby with the costume code now in the baby profile; the room
            // screen refresh and the look-at target are then applied to that new model.
            m_pFW.LoadBaby(pBabyProfile.m_eSex, iLv, pBabyProfile.m_iEquipCostume);

            UI pUI = UiMgr.ins.Get(eUI.BabyRoomSceneUI) as BabyRoomSceneUI;
            pUI.UpdateContents();

            Baby pBaby = m_pFW.GetBaby();
            pBaby.SetLookAtTarget(m_pFW.GetBabyLookAt());

            SfxGroupMgr.ins.Play(SfxGroupType.ChangeCostume, false);
        }
    } // public override void OnRecv( byte bGroup, byte bMsg, protocol pRes ) //
}
