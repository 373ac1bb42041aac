/*
 * Builds the graduation result from the baby profile. It takes the highest stat as main and the
 * next highest as sub, and looks up a GraduateTable entry by sex, main and sub. That entry fills
 * the title, message and background, and four labels show the raw stats. Pressing OK hides the
 * window and sends a graduation request with the wait indicator shown.
 */
using UnityEngine;

public class GraduateResultUI : UI
{
  private GameObject m_pOkBtn;
  private UILabel    m_pMainTitle;
  private UISprite   m_pBg;
  private UILabel    m_pMsg;
  private UILabel    m_pName;
  private UILabel    m_pHealth;
  private UILabel    m_pInt;
  private UILabel    m_pCharm;
  private UILabel    m_pTen;

  public GraduateResultUI()
  {
  }

  public override void Init()
  {
    base.Init();

    m_pOkBtn      = Find.FindChildObject(this.gameObject, "OkBtn");
    m_pMainTitle  = Find.FindChildComponentLabel(this.gameObject, "MainTitle");
    m_pBg         = Find.FindChildComponentSprite(this.gameObject, "bg");
    m_pMsg        = Find.FindChildComponentLabel(this.gameObject, "Msg");
    m_pHealth     = Find.FindChildComponentLabel(this.gameObject, "Health");
    m_pInt        = Find.FindChildComponentLabel(this.gameObject, "Int");
    m_pCharm      = Find.FindChildComponentLabel(this.gameObject, "Charm");
    m_pTen        = Find.FindChildComponentLabel(this.gameObject, "Ten");
    m_pName       = Find.FindChildComponentLabel(this.gameObject, "Name");
  }

  public override void ResetContents()
  {
    // The name label and background are not reset here; they keep their earlier values until
    // UpdateContents runs.
    this.m_pMainTitle.text  = "-";
    this.m_pMsg.text        = "-";
    this.m_pHealth.text     = "-";
    this.m_pInt.text        = "-";
    this.m_pCharm.text      = "-";
    this.m_pTen.text        = "-";
  }
  protected override void OnUpdate(float dt){}

  public override void UpdateContents()
  {
    base.UpdateContents();

    User m = m_pFW.GetMy();
    Text pText = m_pFW.GetText();
    BabyProfile bbProf = m.GetBabyProfile();
    define.eSex sex = bbProf.m_eSex;
    // NUM_OF_STAT marks "none found". It stays only if the stat array is empty or every stat is -1
    // or lower, because each pass starts at -1 and needs a strictly greater value.
    define.eStat main = define.eStat.NUM_OF_STAT;
    define.eStat sub  = define.eStat.NUM_OF_STAT;

    int iMain = -1;
    int iSub = -1;
    for(int i=0; i<bbProf.m_iStat.Length; ++i)
    {
      int iStat = bbProf.m_iStat[i];
      // A strict comparison keeps the first index on ties. For stats {5, 9, 9, 2}, main becomes
      // index 1, and the second pass, skipping index 1, makes sub index 2.
      if(iStat > iMain)
      {
        iMain = iStat;
        main = (define.eStat)i;
      }
    }
    for(int i=0; i<bbProf.m_iStat.Length; ++i)
    {
      // Only the main index is skipped, so a stat equal to the main stat can still become sub.
      if((int)main == i) continue;

      int iStat = bbProf.m_iStat[i];
      if(iStat > iSub)
      {
        iSub = iStat;
        sub = (define.eStat)i;
      }
    }

    GraduateTable  pGraduateTable = m_pFW.GetSave(define.eSave.GRADUATE) as GraduateTable;
    // pProfile is used without a null check, so the table needs an entry for every sex, main and
    // sub combination that can occur.
    GraduateTable.Profile pProfile = pGraduateTable.GetProfile(sex, main, sub);
    // With word_1 "A", word_2 "B" and name "C", the title reads "< A B C >".
    m_pMainTitle.text = "< " + pProfile.word_1 + " " + pProfile.word_2 + " " + bbProf.m_pName + " >";
    m_pMsg.text       = pText.GetParamString(pProfile.desc, bbProf.m_pName);
    m_pName.text      = bbProf.m_pName;
    m_pHealth.text    = Func.GetCommaNumber(bbProf.m_iStat[(int)define.eStat.STAT_HEALTH]);
    m_pInt.text       = Func.GetCommaNumber(bbProf.m_iStat[(int)define.eStat.STAT_INT]);
    m_pCharm.text     = Func.GetCommaNumber(bbProf.m_iStat[(int)define.eStat.STAT_CHARM]);
    m_pTen.text       = Func.GetCommaNumber(bbProf.m_iStat[(int)define.eStat.STAT_TENA]);
    m_pBg.spriteName  = pProfile.bg_name;
  }

  public override void OnClick(GameObject over)
  {
    if(m_pOkBtn == over)
    {
      this.SetVisible(false);

      WebNetExtend net = m_pFW.GetWebNet();
      req_graduate_u_s req = req_graduate_u_s.GetInstance();
      req.m_pAccount    = Preference.GetAccountId();
      req.m_pPassword   = Preference.GetAccountPw();
      net.Send_req_graduate_u_s(req);
      UiMgr.ins.SetVisible(eUI.NetWaitUI, true);
    }
  }

  protected override void OnVisible(bool Is)
  {
    if(Is)
    {
      UITransformAnimation pAnim = this.gameObject.GetComponentInChildren<UITransformAnimation>();
      pAnim.enabled = true;
    }    
  }
}
