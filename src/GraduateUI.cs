/*
 * Confirms graduation. CloseBtn only hides the window. OkBtn hides it and opens GraduateResultUI
 * after resetting and refilling that window, so the result reflects the current profile.
 */
using UnityEngine;

public class GraduateUI : UI
{
  private GameObject m_pCloseBtn;
  private GameObject m_pOkBtn;

  public GraduateUI()
  {
  }

  public override void Init()
  {
    base.Init();

    m_pCloseBtn   = Find.FindChildObject(this.gameObject, "CloseBtn");
    m_pOkBtn      = Find.FindChildObject(this.gameObject, "OkBtn");
  }

  public override void ResetContents()
  {
  }
  protected override void OnUpdate(float dt){}

  public override void UpdateContents()
  {
    base.UpdateContents();
  }

  public override void OnClick(GameObject over)
  {
    if(m_pCloseBtn == over)
    {
      this.SetVisible(false);
    }
    else if(m_pOkBtn == over)
    {
      this.SetVisible(false);

      GraduateResultUI pResult = UiMgr.ins.Get(eUI.GraduateResultUI) as GraduateResultUI;
      // Reset runs before update so the old labels are cleared; UpdateContents then recomputes
      // them from the current profile.
      pResult.ResetContents();
      pResult.UpdateContents();
      pResult.SetVisible(true);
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
