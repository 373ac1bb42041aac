/*
 * Settings panel with four toggles: three local alarm kinds and the push service. UpdateContents
 * copies the stored preference flags onto the toggles. OnClick reads a toggle's value as the
 * wanted state, saves it, and then either schedules that alarm kind or removes its alarms and
 * cancels the client push events tied to it.
 */
using UnityEngine;

public class NotiSettingUI : UI {

    GameObject m_pCloseBtn;
    GameObject m_pGranulationAlarmBtn;
	GameObject m_pPropAlarmBtn;
    GameObject m_pHappyAlarmBtn;
    GameObject m_pGCMAlarmBtn;
	
	public NotiSettingUI()
	{
	}
	
	public override void Init() 
	{
		base.Init();

		m_pCloseBtn              = Find.FindChildObject( gameObject, "CloseBtn"); 
        m_pGranulationAlarmBtn   = Find.FindChildObject( gameObject, "GranulationAlarmBtn"); 
		m_pPropAlarmBtn   = Find.FindChildObject( gameObject, "PropAlarmBtn"); 
		m_pHappyAlarmBtn = Find.FindChildObject( gameObject, "HappyAlarmBtn");
        m_pGCMAlarmBtn = Find.FindChildObject( gameObject, "GCMAlarmBtn");	 
	}

	public override void ResetContents()
	{
	}

	protected override void OnUpdate( float dt )
    {
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        // Preference is the source of each toggle's state. The same snap-to-value step is repeated
        // for every toggle.
        bool pflag = Preference.IsEnableGranulationAlarm();
        if(pflag)
        {
            UIToggle pbutton = m_pGranulationAlarmBtn.GetComponent<UIToggle>();
            // instantTween makes the toggle jump to its state without playing a transition when
            // the panel opens.
            pbutton.instantTween = true; 
            pbutton.value = true;
        }
        else
        {
            UIToggle pbutton = m_pGranulationAlarmBtn.GetComponent<UIToggle>();
            pbutton.instantTween = true; 
            pbutton.value = false;
        }
		
		pflag = Preference.IsEnablePropAlarm();
		if(pflag)
		{
			UIToggle pbutton = m_pPropAlarmBtn.GetComponent<UIToggle>();
			pbutton.instantTween = true; 
			pbutton.value = true;
		}
		else
		{
			UIToggle pbutton = m_pPropAlarmBtn.GetComponent<UIToggle>();
			pbutton.instantTween = true; 
			pbutton.value = false;
		}

        pflag = Preference.IsEnableHappyAlarm();
        if(pflag)
        {
            UIToggle pbutton = m_pHappyAlarmBtn.GetComponent<UIToggle>();
            pbutton.instantTween = true; 
            pbutton.value = true;
        }
        else
        {
            UIToggle pbutton = m_pHappyAlarmBtn.GetComponent<UIToggle>();
            pbutton.instantTween = true; 
            pbutton.value = false;
        }

        pflag = Preference.IsEnableGCM();
        if(pflag)
        {
            UIToggle pbutton = m_pGCMAlarmBtn.GetComponent<UIToggle>();
            pbutton.instantTween = true; 
            pbutton.value = true;
        }
        else
        {
            UIToggle pbutton = m_pGCMAlarmBtn.GetComponent<UIToggle>();
            pbutton.instantTween = true; 
            pbutton.value = false;
        }
    }

	public override void OnClick(GameObject over)
	{
		if(over == m_pCloseBtn)
		{
            SetVisible(false);           
		}
        else if(over == m_pGranulationAlarmBtn)
        {
            UIToggle pToggle = m_pGranulationAlarmBtn.GetComponent<UIToggle>();
 
            // The toggle's current value is used as the new setting. The preference is written
            // first, then alarms are set up or torn down to match it.
            bool flag=pToggle.value;

            if(flag==true)
            {
                Preference.SetEnableGranulationAlarm(true);
                m_pFW.SetupGranulationAlarm();
            }
            else
            {
                Preference.SetEnableGranulationAlarm(false);
                Alarm pAlarm = m_pFW.GetAlarm();
                pAlarm.RemoveGranulationAlarms();
                {
                    // Removing the local alarms alone does not clear these; client push events 1
                    // to 4 are cancelled alongside them.
                    IgaworksMgr.cancelClientPushEvent(1);
                    IgaworksMgr.cancelClientPushEvent(2);
                    IgaworksMgr.cancelClientPushEvent(3);
                    IgaworksMgr.cancelClientPushEvent(4);
                }
                
            }
        }
        else if(over == m_pPropAlarmBtn)
        {
            UIToggle pToggle = m_pPropAlarmBtn.GetComponent<UIToggle>();
 
            bool flag=pToggle.value;

            if(flag==true)
            {
                Preference.SetEnablePropAlarm(true);
                m_pFW.SetupPropAlarm();
            }
            else
            {
                Preference.SetEnablePropAlarm(false);
                Alarm pAlarm = m_pFW.GetAlarm();
                pAlarm.RemovePropAlarms();
                {
                    // Prop alarms pair with client push events 11 and 12.
                    IgaworksMgr.cancelClientPushEvent(11);
                    IgaworksMgr.cancelClientPushEvent(12);
                }
            }
        }
        else if(over == m_pHappyAlarmBtn)
        {
            UIToggle pToggle = m_pHappyAlarmBtn.GetComponent<UIToggle>();
 
            bool flag=pToggle.value;

            if(flag==true)
            {
                Preference.SetEnableHappyAlarm(true);
                m_pFW.SetupHappyAlarm();
            }
            else
            {
                Preference.SetEnableHappyAlarm(false);
                Alarm pAlarm = m_pFW.GetAlarm();
                pAlarm.RemoveHappyAlarm();
                {
                    // The happy alarm pairs with client push event 13.
                    IgaworksMgr.cancelClientPushEvent(13);
                }
            }
        }
        else if(over == m_pGCMAlarmBtn)
        {
            UIToggle pToggle = m_pGCMAlarmBtn.GetComponent<UIToggle>();
 
            bool flag=pToggle.value;

            if(flag==true)
            {
                // Enabling starts GCM with the stored account id before the flag is saved and the
                // push service is turned back on.
                m_pFW.GetGCM().Init(Preference.GetAccountId());
                Preference.SetEnableGCM(true);
                IgaworksMgr.EnableService(true);
            }
            else
            {  
                m_pFW.GetGCM().SetDiable();
                Preference.SetEnableGCM(false);
                IgaworksMgr.EnableService(false);
            }
        }
	}

	protected override void OnVisible(bool Is)
	{
		if(Is == true)
		{
			// Re-enables the first UITransformAnimation found on this object or its children so
			// the open animation plays each time the panel is shown.
			UITransformAnimation re = gameObject.GetComponentInChildren<UITransformAnimation>();
			re.enabled = true;
		}
	}
};
