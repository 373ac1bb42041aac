/*
 * Shows the end screen. Once it has been visible for five seconds, EndBtn opens an OK/cancel box:
 * OK loads the Main scene and cancel closes the box.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GraduateEndUI : UI
{
  private GameObject m_pEndBtn;
  private float      m_fAccumSec;

  public GraduateEndUI()
  {
  }

  public override void Init()
  {
    base.Init();

    m_pEndBtn = Find.FindChildObject(this.gameObject, "EndBtn");
  }

  public override void ResetContents()
  {
    m_fAccumSec = 0.0f;
  }
  public override void UpdateContents()
  {
    base.UpdateContents();
  }

  protected override void OnUpdate(float dt)
  {
    if(false == this.IsVisible()) return;

    // Time accrues only while the screen is visible, and ResetContents zeroes it, so each reset
    // restarts the five-second wait.
    m_fAccumSec += dt;
  }

  public override void OnClick(GameObject over)
  {
    if(m_pEndBtn == over && m_fAccumSec >= 5.0f)
    {
      Text pText = m_pFW.GetText();
      m_pFW.PopMsgBox( pText.m_Text.REALLY_EXIT, MsgBoxUI.eBtnType.OK_AND_CANCEL
        , delegate() {
          SceneManager.LoadScene("Main");
        }, delegate() {
          MsgBoxUI.ins.SetVisible(false);
        });
    }
  }

  protected override void OnVisible(bool Is)
  {
    if(Is)
    {
      
    }
  }
}
