/*
 * Tutorial box made of a message label, a portrait chosen by the player's sex, an arrow object
 * handed out to callers and a next button. Callers set the text with SetMsg, reveal it with
 * SetVisibleMsg and toggle ShowNextBtn. SetVisible slides the portrait and fades the message
 * background in or out, and deactivates the box after a delay that a token can cancel.
 */
using UnityEngine;

public class TutoBoxUI : UI
{
    UILabel mMsgLabel = null;
    GameObject mMsgBgObj = null;
    GameObject mArrowParentObj = null;
    GameObject mNextObj = null;

    GameObject mMalePortrait = null;
    GameObject mFemalePortrait = null;

    /// <summary>
    /// Set by UpdateContents; while it is still null, SetVisible skips the portrait tween.
    /// </summary>
    GameObject mActivePortrait = null;

    /// <summary>
    /// mHiding is true while the hide delay runs; mHideToken is bumped on every show and hide, so a
    /// stale delayed deactivation does nothing.
    /// </summary>
    bool mHiding = false;
    int mHideToken = 0;


    public override void Init()
    {
        base.Init();
        mMsgLabel = Find.FindChildComponentLabel(gameObject, "Msg");
        mMsgLabel.gameObject.SetActive(false);
        mMalePortrait = Find.FindChildObject(gameObject, "MalePortrait");
        mFemalePortrait = Find.FindChildObject(gameObject, "FemalePortrait");
        mArrowParentObj = Find.FindChildObject(gameObject, "Arrow");
        mArrowParentObj.SetActive(false);
        mNextObj = Find.FindChildObject(gameObject, "NextBtn");
        mMsgBgObj = Find.FindChildObject(gameObject, "MsgBg");
    }

    public override void ResetContents()
    {
        mMsgLabel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Showing waits 0.1 seconds through the DelaySequence before the label appears, while hiding
    /// takes effect at once.
    /// </summary>
    public void SetVisibleMsg(bool Is)
    {
        if (Is)
        {
            DelaySequence dseq = m_pFW.GetDelaySequence();
            dseq.Add(0, 0.1f, null, null, delegate
            {
                mMsgLabel.gameObject.SetActive(true);
            });
        }
        else
            mMsgLabel.gameObject.SetActive(false);
    }
    public void SetMsg(string pMsg)
    {
        mMsgLabel.text = pMsg;
    }

    public string GetMsg()
    {
        return mMsgLabel.text;
    }

    public GameObject GetArrow()
    {
        return mArrowParentObj;
    }


    protected override void OnUpdate(float dt)
    {
    }

    /// <summary>
    /// FEMALE picks the female portrait and any other sex value picks the male one; only the unused
    /// portrait is turned off, and the chosen one is turned on afterwards.
    /// </summary>
    public override void UpdateContents()
    {
        base.UpdateContents();

        User my = m_pFW.GetMy();
        define.eSex sex = my.GetSex();

        if (sex == define.eSex.FEMALE)
        {
            mActivePortrait = mFemalePortrait;
            mMalePortrait.SetActive(false);
        }
        else
        {
            mActivePortrait = mMalePortrait;
            mFemalePortrait.SetActive(false);
        }
        mActivePortrait.SetActive(true);
    }


    public override void OnClick(GameObject over)
    {
        if (over == mNextObj)
        {
        }
    }


    public void ShowNextBtn(bool b)
    {
        mNextObj.SetActive(b);
    }


    /// <summary>
    /// Hiding also hides the message label and the next button, then deactivates the box 0.25
    /// seconds later unless a later show or hide has changed mHideToken.
    /// </summary>
    public override void SetVisible(bool Is)
    {
        if (Is)
        {
            if (false == gameObject.activeSelf || mHiding)
            {
                mHiding = false;
                ++mHideToken;
                gameObject.SetActive(true);

                if (mActivePortrait)
                {
                    TweenPosition pTween = mActivePortrait.GetComponent<TweenPosition>();
                    pTween.PlayForward();
                    pTween.enabled = true;
                }

                TweenAlpha pTween2 = mMsgBgObj.GetComponent<TweenAlpha>();
                pTween2.PlayForward();
                pTween2.enabled = true;
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {

                if (mActivePortrait)
                {
                    TweenPosition pTween = mActivePortrait.GetComponent<TweenPosition>();
                    pTween.PlayReverse();
                    pTween.enabled = true;
                }

                TweenAlpha pTween2 = mMsgBgObj.GetComponent<TweenAlpha>();
                pTween2.PlayReverse();
                pTween2.enabled = true;

                SetVisibleMsg(false);
                ShowNextBtn(false);

                mHiding = true;
                int token = ++mHideToken;
                DelaySequence pDelSeq = m_pFW.GetDelaySequence();
                pDelSeq.Add(0, 0.25f, null, null, delegate
                {
                    if (token == mHideToken)
                    {
                        mHiding = false;
                        gameObject.SetActive(false);
                    }
                });
            }
        }
    }
}
