/*
 * Tab frame that switches between the news list and friend chat screens. Init collects tabs named
 * "e_1", "e_2" and so on until one is missing. A tab click records the new selection and calls
 * UpdateContents. When the selection has changed, UpdateContents restyles every tab, shows
 * NewsListUI for tab 0 or FriendChatUI for tab 1, and hides the other. Hiding this frame hides
 * both screens.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewsUI : UI {

	/// <summary>
	/// One tab button with its two title labels: one shown when the tab is selected and one shown
	/// otherwise.
	/// </summary>
	private class MainTab
	{
		public GameObject		m_pContainer;
		public UILabel			m_pActiveTitle;
		public UILabel			m_pDeactiveTitle;
	}
	
	private 	List<MainTab>	m_tTab					= new List<MainTab>(); 
	/// <summary>
	/// -1 means no tab is selected; m_iPrevSelectedTab holds the selection last drawn, or the one
	/// before a change.
	/// </summary>
	private		int				m_iSelectedTab			= -1;
	private 	int				m_iPrevSelectedTab		= -1;

	private 	GameObject		m_pCloseBtn;

	public 	override void Init ()					{ base.Init();
													  m_pCloseBtn = Find.FindChildObject(gameObject, "CloseBtn");
		                                              
		                                              GameObject pTabs = Find.FindChildObject(gameObject, "Tabs");
	                                                  int iRealIndex = 0;
		                                              // The search stops at the first missing number, so
		                                              // with "e_1", "e_2" and "e_4" only two tabs are
		                                              // kept, at indices 0 and 1.
		                                              while(true)
		                                              {
		                                                  GameObject pTab = Find.FindChildObject(pTabs, "e_" + (iRealIndex+1));
		                                                  if(null == pTab) break;

		                                                  MainTab eTab = new MainTab();
		                                                  eTab.m_pContainer = pTab;
		                                                  eTab.m_pActiveTitle = Find.FindChildComponentLabel(pTab, "ActiveTitle");
		                                                  eTab.m_pDeactiveTitle = Find.FindChildComponentLabel(pTab, "DeactiveTitle");
		                                                  m_tTab.Add(eTab);

														  iRealIndex++;
		                                              }
													}
	/// <summary>
	/// After a reset both values are -1, so selecting any tab afterwards counts as a change.
	/// </summary>
	public 	override void ResetContents ()			{ m_iSelectedTab = -1; m_iPrevSelectedTab = -1; }
	protected 	override void OnUpdate (float dt) 	{}

    public  void                SetSelectedTab(int iIndex)      { 
                                                                  // Selecting the current tab again is ignored, which
                                                                  // keeps the previous value equal to the drawn one.
                                                                  if(iIndex == m_iSelectedTab) return; 
                                                                  m_iPrevSelectedTab = m_iSelectedTab;
	                                                              m_iSelectedTab = iIndex;
	                                                            }

	public 	override void		UpdateContents ()				{ base.UpdateContents();
		                                                          // Work runs only when the selection and the previous
		                                                          // value differ. For example, after a reset
		                                                          // SetSelectedTab(0) leaves previous -1 and selected
		                                                          // 0, so the tabs are drawn and the news list opens;
		                                                          // a second UpdateContents finds both at 0 and does
		                                                          // nothing.
		                                                          if(m_iSelectedTab != m_iPrevSelectedTab)
		                                                          {
		                                                              for(int i = 0; i < m_tTab.Count; i++)
	                                                                  {
                                                            		      MainTab pTab = m_tTab[i];
                            	                                          if(i == m_iSelectedTab)
		                                                                  {
		                                                                      UIToggle pToggle = pTab.m_pContainer.GetComponent<UIToggle>();
		                                                                      // instantTween makes the toggle change at once
		                                                                      // instead of animating; the selected tab's active
		                                                                      // sprite is shown at full alpha and the others at 0.
		                                                                      pToggle.instantTween = true;
								                                              pToggle.value = true;
								                                              pToggle.activeSprite.alpha = 1.0f;

								                                              pTab.m_pActiveTitle.gameObject.SetActive(true);
                                                                              pTab.m_pDeactiveTitle.gameObject.SetActive(false);
		                                                                  }      
            	                                                          else
		                                                                  {
		                                                                      UIToggle pToggle = pTab.m_pContainer.GetComponent<UIToggle>();
		                                                                      pToggle.instantTween = true;
                                                                              pToggle.activeSprite.alpha = 0.0f;

		                                                                      pTab.m_pActiveTitle.gameObject.SetActive(false);
                                                                              pTab.m_pDeactiveTitle.gameObject.SetActive(true);
		                                                                  }
                                                                      }

		                                                              // Each child screen is reset and updated before it
		                                                              // is shown, so it loads fresh content; tab indices
		                                                              // past 1 restyle the tabs but open no screen.
		                                                              switch(m_iSelectedTab)
		                                                              {
		                                                                case 0  : { NewsListUI pUI = UiMgr.ins.Get(eUI.NewsListUI) as NewsListUI; 
		                                                                            pUI.ResetContents(); pUI.UpdateContents(); pUI.SetVisible(true);
		                                                                            UiMgr.ins.SetVisible(eUI.FriendChatUI, false); } break;
		                                                                case 1  : { FriendChatUI pUI = UiMgr.ins.Get(eUI.FriendChatUI) as FriendChatUI;
		                                                                            pUI.ResetContents(); pUI.UpdateContents(); pUI.SetVisible(true);
		                                                                            UiMgr.ins.SetVisible(eUI.NewsListUI, false); } break; 
		                                                              }
		                                                          }

		                                                          // Storing the drawn selection makes later
		                                                          // UpdateContents calls no-ops until SetSelectedTab
		                                                          // changes it.
		                                                          m_iPrevSelectedTab = m_iSelectedTab;
		                                                        }
	public 	override void		OnClick (GameObject over)		{ if(over == m_pCloseBtn) SetVisible(false);
                                                                  else
		                                                          {
		                                                              for(int i = 0; i < m_tTab.Count; i++)
	                                                                  {
                                                            		      MainTab pTab = m_tTab[i];
	                                                                      // Clicks on the tab that is already selected are
	                                                                      // skipped.
	                                                                      if(i == m_iSelectedTab) continue;

	                                                                      if(over == pTab.m_pContainer) { SetSelectedTab(i); UpdateContents(); return; }}
                                                                  }
		                                                        }

	/// <summary>
	/// Accepts only group 1 and handles no message within it.
	/// </summary>
	public 	override void		OnRecv(byte bGroup, byte bMsg, protocol pRes) { if(bGroup != 1) return; }
	
	/// <summary>
	/// Hiding the frame also hides both child screens; showing it does nothing extra.
	/// </summary>
	protected override void OnVisible (bool Is)					{ if(true == Is) { } 
		                                                          else { UiMgr.ins.SetVisible(eUI.NewsListUI, false); UiMgr.ins.SetVisible(eUI.FriendChatUI, false); } }
}
