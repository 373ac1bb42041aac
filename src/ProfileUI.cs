/*
 * Fills a baby profile screen with the current user's data. Init caches child labels, bar sprites
 * and a placement anchor once; UpdateContents then reads the user, text table and baby from m_pFW,
 * so Init must run first. UpdateContents moves the shared baby model under the anchor, writes stat
 * numbers and fill bars, and builds an age string from the user's level. Becoming visible enables
 * a child transform animation, and the remaining overrides are empty.
 */
using System;
using UnityEngine;

public class ProfileUI : UI {

    // Stat

    private const float MAX_STAT = 100.0f;

    // UI

    private UILabel m_pHealth;
    private UILabel m_pCharm;
    private UILabel m_pIntell;
    private UILabel m_pTena;
    private UILabel m_pHappy;

    private UISprite m_pHealthBar;
    private UISprite m_pCharmBar;
    private UISprite m_pIntellBar;
    private UISprite m_pTenaBar;
    private UISprite m_pHappyBar;

    // Field

    private UILabel m_pAge;
    private UILabel m_pAccount;
    private UILabel m_pNickName;
    private UILabel m_pBabyName;
    private UILabel m_pLv;
    private GameObject m_pBabyDummy;

    /// <summary>
    /// Looks up every child once by name and caches it for UpdateContents.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_pHealth = Find.FindChildComponentLabel(gameObject, "Health");
        m_pCharm = Find.FindChildComponentLabel(gameObject, "Charm");
        m_pIntell = Find.FindChildComponentLabel(gameObject, "Intell");
        m_pTena = Find.FindChildComponentLabel(gameObject, "Tena");
        m_pHappy = Find.FindChildComponentLabel(gameObject, "Happy");

        // Each bar is found by its own name first, then by its child "Foreground", because every
        // bar has a child with that same name.
        GameObject pHealthBar = Find.FindChildObject(this.gameObject, "HealthBar");
        m_pHealthBar = Find.FindChildComponentSprite(pHealthBar, "Foreground");

        GameObject pCharmBar = Find.FindChildObject(this.gameObject, "CharmBar");
        m_pCharmBar = Find.FindChildComponentSprite(pCharmBar, "Foreground");

        GameObject pIntellBar = Find.FindChildObject(this.gameObject, "IntellBar");
        m_pIntellBar = Find.FindChildComponentSprite(pIntellBar, "Foreground");

        GameObject pTenaBar = Find.FindChildObject(this.gameObject, "TenaBar");
        m_pTenaBar = Find.FindChildComponentSprite(pTenaBar, "Foreground");

        GameObject pHappyBar = Find.FindChildObject(this.gameObject, "HappyBar");
        m_pHappyBar = Find.FindChildComponentSprite(pHappyBar, "Foreground");

        m_pAge = Find.FindChildComponentLabel(gameObject, "Age");
        m_pNickName = Find.FindChildComponentLabel(gameObject, "NickName");
        m_pAccount = Find.FindChildComponentLabel(gameObject, "Account");
        m_pBabyName = Find.FindChildComponentLabel(gameObject, "BabyName");
        m_pLv = Find.FindChildComponentLabel(gameObject, "Lv");

        // Anchor the baby model is attached to while this screen shows it.
        m_pBabyDummy = Find.FindChildObject(this.gameObject, "BabyDummy");
    }

    public override void ResetContents() {
	}

    protected override void OnUpdate(float dt)
    {
    }

    /// <summary>
    /// Shows the shared baby model inside this screen and rewrites every label and bar from the
    /// user's current profile.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        User pMy = m_pFW.GetMy();

        Text pText = m_pFW.GetText();

        Baby pBaby = m_pFW.GetBaby();
        // The baby becomes a child of the anchor and is reset to its origin, rotation and unit
        // scale, so its pose depends only on where the anchor sits.
        pBaby.SetLookAtTarget(null);
        pBaby.SetParent(m_pBabyDummy.transform);
        pBaby.SetLocalPosition(Vector3.zero);
        pBaby.SetLocalRotation(Quaternion.identity);
        pBaby.SetLocalScale(Vector3.one);
        pBaby.SetVisible(true);
        // The UI layer is applied to the whole container so the model is drawn with the interface.
        Func.ChangeLayer(pBaby.GetContainer(), LayerMask.NameToLayer("UI"));
        pBaby.PlayAni(define.eAni.IDLE_0, true, true);

        BabyProfile pProfile = pMy.GetBabyProfile();
        m_pHealth.text = pProfile.m_iStat[(int)define.eStat.STAT_HEALTH].ToString();
        m_pCharm.text = pProfile.m_iStat[(int)define.eStat.STAT_CHARM].ToString();
        m_pIntell.text = pProfile.m_iStat[(int)define.eStat.STAT_INT].ToString();
        m_pTena.text = pProfile.m_iStat[(int)define.eStat.STAT_TENA].ToString();
        m_pHappy.text = pProfile.m_iHappy.ToString();
        m_pLv.text = pMy.GetLv().ToString();

        // Dividing by the float constant keeps the fraction, so a stat of 45 fills 0.45 of the
        // bar.
        m_pHealthBar.fillAmount = pProfile.m_iStat[(int)define.eStat.STAT_HEALTH] / MAX_STAT;
        m_pCharmBar.fillAmount = pProfile.m_iStat[(int)define.eStat.STAT_CHARM] / MAX_STAT;
        m_pIntellBar.fillAmount = pProfile.m_iStat[(int)define.eStat.STAT_INT] / MAX_STAT;
        m_pTenaBar.fillAmount = pProfile.m_iStat[(int)define.eStat.STAT_TENA] / MAX_STAT;
        m_pHappyBar.fillAmount = pProfile.m_iHappy / MAX_STAT;

        m_pBabyName.text = pProfile.m_pName;

        // Each level counts as one month. Level 27 gives 2 years and 3 months, and level 5 gives 0
        // years, which shows months only.
        int iYear = pMy.GetLv() / 12;
        int iMonth = (pMy.GetLv() % 12);
        if (iYear <= 0)
        {
            m_pAge.text = iMonth + pText.m_Text.MONTH2;
        }
        else
        {
            // Whole years still show their month count, so level 12 reads 1 year 0 months.
            m_pAge.text = iYear.ToString() + pText.m_Text.YEAR + " " + iMonth + pText.m_Text.MONTH2;
        }

        m_pAccount.text = Preference.GetAccountId();
        m_pNickName.text = pMy.GetNickName();
	}

	public override void OnClick(GameObject over)
    {
    }

    protected override void OnVisible(bool Is)
    {
        // Runs only when the screen is shown and starts the first transform animation found among
        // the children.
        if (Is == true)
        {
            UITransformAnimation pUITransformAnimation = gameObject.GetComponentInChildren<UITransformAnimation>();
            pUITransformAnimation.enabled = true;
        }
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
    }
}
