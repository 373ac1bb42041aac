using System;
using UnityEngine;

public abstract class UI : MonoBehaviour
{
	public Sound.eBg			Bgm = Sound.eBg.invalid;		//< Background Music.
	public SfxGroupType			SfxGroup = SfxGroupType.Invalid;
    protected   Framework       m_pFW;                          //< Track framework.
    private     eUI             m_eID = eUI.NUM_OF_UI;          //< UI ID.

    public bool                 m_IsAlwaysUpdate;               //< 만약 비활성이더라도 항상 올려달라는 요청.
    public bool                 IsPopup;						//< 팝업 여부.
	
	public virtual void Init() {
		m_eID = (eUI)Enum.Parse(typeof(eUI), name);
		m_pFW = Framework.ins;
	}
	
	public virtual void ResetContents() {
    }

    public eUI GetID()
    {
        return m_eID;
    }
    
    /// UI가 속해 있는 프레임워크를 반환합니다.
    /// - return    속한 프레임워크를 반환합니다.
    public Framework GetFramework()
    {
        return m_pFW;
    }

    /// 해당 UI의 온/오프여부를 설정합니다.
    /// - parameter Is : true면 ON, false면 OFF.
    public virtual void SetVisible(bool Is)
    {
        if (Is)
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
                OnVisible(true);
				
				if( SfxGroup != SfxGroupType.Invalid )
				{
					SfxGroupMgr.ins.Play( SfxGroup, false );
				}
            }
        }
        else
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.SetActive(false);
                OnVisible(false);
            }
        }
    }

    /// 해당 UI가 보이는지 반환합니다.
    /// - return :보이는지 여부를 반환합니다.
    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    /// 만약 비활성이더라도 항상 올려달라는 요청을 설정합니다.
    /// - parameter Is : 항상 업데이트 원할 경우 true, 아니면 false.
    public void SetAlwaysUpdate(bool Is)
    {
        m_IsAlwaysUpdate = Is;
    }

    /// 만약 비활성이더라도 항상 올려달라는 속성값을 반환합니다.
    /// - return : 항상 조작해야 되면 true, 아니면 false.
    public bool IsAlwaysUpdate()
    {
        return m_IsAlwaysUpdate; 
    }

    /// 업데이트를 진행 합니다.
    /// 상위 UI 업데이트에서 호출됩니다.
    /// - parameter dt : 프레임당 시간.
    public void UiUpdate(float dt)
    {
        OnUpdate(dt);
    }

    /// 업데이트를 진행 합니다. 파생클래스에서 재정의 해서 사용합니다.
    /// - parameter dt : 프레임당 시간.
    protected virtual void OnUpdate(float dt)
    {
    }

    /// 업데이트를 진행 합니다.
    /// 상위 UI 업데이트에서 호출됩니다.
    /// - parameter dt : 프레임당 시간.
    public void UiLateUpdate(float dt)
    {
        OnLateUpdate(dt);
    }

    /// 업데이트를 진행 합니다. 파생클래스에서 재정의 해서 사용합니다.
    /// - parameter dt : 프레임당 시간.
    protected virtual void OnLateUpdate(float dt)
    {
    }

    /// <summary>
    /// 화면 렌더링 직후에 호출됩니다.
    /// </summary>
    public void PostRender()
    {
        OnPostRender();
    }
    /// <summary>
    /// 파생클래스에서 재정의 해서 사용합니다.
    /// </summary>
    protected virtual void OnPostRender()
    {}

    /// <summary>
    /// RTS 받기.
    /// <param name="bGroup"> 그룹. </param>
    /// <param name="bMsg"> 메세지. </param>
    /// <param name="p">	프로토콜. </param>
    /// </summary>
    public void Recv(byte bGroup, byte bMsg, protocol p)
    {
        OnRecv(bGroup, bMsg, p);
    }

    /// <summary>
    /// UI 를 활성화 할때 컨탠츠가 갱신되도록 합니다.
    /// 파생클래스에서 재정의 해서 사용합니다.
    /// </summary>
    public virtual void UpdateContents()
    {
        if (Bgm != Sound.eBg.invalid)
        {
            Sound snd = m_pFW.GetSound();
            if (Bgm != snd.GetPlayingBg())
                snd.Play(Bgm, m_pFW.GetBgSoundDummy());
        }
    }

    /// <summary>
    /// RTS 받기 UI 기본.
    /// <param name="bGroup"> 그룹. </param>
    /// <param name="bMsg"> 메세지. </param> 
    /// <param name="pRes"> 프로토콜. </param> 
    /// </summary>
    public virtual void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
    }

    /// 버튼 누르고 올라왔을 때 버튼이 뭔지 리턴합니다.
    /// - parameter over : 버튼.
    public virtual void OnPress(GameObject over, bool IsPressed)
    {
        Debug.Log("OnPress == " + over);
    }

    /// 버튼 클릭시 OnClick을 호출한 컴포넌트를 전달합니다.
    public virtual void OnClick(GameObject over)
    {
        Debug.Log("OnClick == " + over);
    }

    /// 버튼 클릭에서 손을 뗼 때 해당 버튼의 객체를 전달합니다.
    public virtual void OnRelease(GameObject over)
    {
        Debug.Log("OnRelease == " + over);
    }

    /// 슬라이더의 값의 변경이 발생하면 호출됩니다. 현재 값을 전달합니다.
    public virtual void OnSliderChange(GameObject over, float fStepValue)
    {
    }

    /// 입력 상자(Input Field) 엔터 치거나 외부로 입력값 전송합니다.
    public virtual void OnSubmit(GameObject over, string text)
    {
    #if UNITY_EDITOR
        Debug.Log("OnSubmit == " + over);
    #endif
    }

    /// 토글의 값이 변경되면 호출합니다. 체크시 ture, 아니면 false를 전송합니다.
    public virtual void OnActivate(GameObject over, bool IsCheck)
    {
    #if UNITY_EDITOR
        Debug.Log("OnActivate == " + over);
    #endif
    }

    /// PC에서 누르고 있을 때 값을 전송합니다.
    public virtual void OnSelect(GameObject over, bool IsSelected)
    {
    #if UNITY_EDITOR
        Debug.Log("OnSelect == " + over);
    #endif
    }

    public virtual void OnTweenScaleFinished(GameObject over, TweenScale pTw)
    { }

    /// 해당 오브젝트를 보일지 여부를 결정한다. 재정의시 처리.
    /// - parameter Is : 온/오프 여부.
    protected virtual void OnVisible(bool Is)
    {}

    public virtual void OnGUI()
    {
    }

	public virtual void OnClosedOfferwallPage() { }	/// 오퍼월 페이지 닫힘. 
	public virtual void OnFinishLandatixAd() { }		/// 오세 광고 종료.
	public virtual void OnFinishVungleAd() { }		/// 벙글 광고 종료.
}
