/*
 * Fades a background sprite up and back down once over a set time, with alpha following sin(pi·t),
 * and turns on a guard object while the sprite has alpha. StartFade arms the fade; OnUpdate
 * advances it each frame and calls the callback once when the time is reached.
 */
using UnityEngine;

public class FadeUI : UI
{
    public delegate void	Callback_Finished();

    Callback_Finished		m_pCallback;

    UISprite				m_pBackground;
    GameObject				m_pGuard;

    /// <summary>
    /// Seconds elapsed since StartFade; dividing by m_fToSec gives the progress.
    /// </summary>
    float					m_fAccumSec = 0.0f;
    bool					m_IsStart	= false;
	float					m_fToSec	= 1.0f;
//--------------------------------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
        m_pBackground       = Find.FindChildComponentSprite(gameObject, "Background");
        m_pGuard            = Find.FindChildObject(gameObject, "Guard");
    }
//--------------------------------------------------------------------------------------------------
    public override void ResetContents()
    {
        m_fAccumSec = 0.0f;
        m_IsStart   = false;
    }
//--------------------------------------------------------------------------------------------------
    public override void UpdateContents()
    {
        base.UpdateContents();
        // Hides the guard and zeroes the elapsed time but keeps m_IsStart, so a fade already
        // running restarts from zero progress.
        m_pGuard.SetActive(false);
        m_fAccumSec     = 0.0f;
    }
//--------------------------------------------------------------------------------------------------
    public void StartFade(float fToSec, Callback_Finished pCallback = null)
    {
		// With fToSec 0 and a non-zero dt, progress is infinite, clamps to 1, and the fade ends on
		// the first update.
		m_fToSec		= fToSec;
		m_fAccumSec		= 0.0f;
		m_IsStart		= true;
        m_pCallback     = pCallback;
    }
//--------------------------------------------------------------------------------------------------
    override protected void OnUpdate(float dt)
    {
        if(!m_IsStart)
        {
			m_pGuard.SetActive(false);
            return;
        }

        // Tests the alpha left by the previous frame. The guard comes on once the sprite is
        // visible and goes off on the first update after the fade stops.
        if(m_pBackground.alpha > 0.0f)
        {
            m_pGuard.SetActive(true);
        }
        m_fAccumSec += dt;

        // Example: with m_fToSec 1 and 0.5 s elapsed, fT is 0.5 and alpha is sin(pi/2) = 1, full
        // cover. At 1 s alpha is sin(pi), about 0 again.
        float fT = m_fAccumSec / m_fToSec;
        if(fT > 1.0f)
        {
            fT = 1.0f;
        }
		float fPI = Mathf.PI;
		float fPIT = fPI * fT;
		float alpha = Mathf.Sin (fPIT);
        m_pBackground.alpha = alpha;

        // The callback runs when alpha is back near zero. m_IsStart is cleared after the callback,
        // so a StartFade called from inside the callback ends up stopped.
        if(fT >= 1.0f)
        {
            if(m_pCallback != null)
            {
                m_pCallback();
            }
            m_IsStart = false;
        }
    }
//--------------------------------------------------------------------------------------------------
    public override void OnClick(GameObject over)
    {
    }
//--------------------------------------------------------------------------------------------------
    public float GetFadeAlpha()
    {
        return m_pBackground.alpha;
    }
}
