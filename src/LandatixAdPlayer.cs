using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Video;

/// <summary>
/// Plays a video through its own camera, pausing game sound until the clip ends.
/// </summary>
public class LandatixAdPlayer : MonoBehaviour
{
    public static LandatixAdPlayer ins;

    VideoPlayer mVid;
    Camera mCam;    

    void Awake()
    {
        ins = this;
        
        mVid = GetComponent<VideoPlayer>();
        mVid.loopPointReached += OnPlayEnd;
        mVid.errorReceived += OnPlayError;

        mCam = GetComponent<Camera>();
        mCam.enabled = false;
    }

    /// <summary>
    /// Reached at the clip end; restores sound and reports completion to Framework.
    /// </summary>
    void OnPlayEnd(VideoPlayer source)
    {
        mCam.enabled = false;
        
        Framework.ins.GetSound().Resume();
        Framework.ins.OnFinishLandatixAd(string.Empty);
    }

    /// <summary>
    /// Reached when the clip cannot be loaded or played; turns the ad camera off and resumes sound,
    /// but does not count as a finished ad.
    /// </summary>
    void OnPlayError(VideoPlayer source, string message)
    {
        source.Stop();
        mCam.enabled = false;
        Framework.ins.GetSound().Resume();
    }

    public void Play(string strUrl)
    {
        mCam.enabled = true;        
        
        Framework.ins.GetSound().Pause();
        
        mVid.url = strUrl;
        mVid.Play();        
    }
}
