/*
 * Slides a panel in and out with a position tween. The showing flag flips at once, but the object
 * is deactivated only when the reverse tween finishes.
 */
using UnityEngine;


public class AlarmSlidePanel : MonoBehaviour
{
	public static AlarmSlidePanel	ins			= null;

	TweenPosition		mTweenPos		= null;
	bool				mShowing		= false;


	public void Init()
	{
		ins					= this;
		mTweenPos			= GetComponent<TweenPosition>();
		gameObject.SetActive(false);
	}

	public void OnFinishTweenPos()
	{
		// A negative amountPerDelta marks the reverse play started by ToggleShowing when hiding.
		if ( mTweenPos.amountPerDelta < 0 )
		{
			gameObject.SetActive(false);
		}
	}


	public void ToggleShowing()
	{
		mShowing = !mShowing;
		
		if ( true == mShowing )
		{
			// Init leaves the object inactive, so it must be activated before the forward tween
			// can run.
			if ( false == gameObject.activeInHierarchy )
			{
				gameObject.SetActive(true);
			}
			this.mTweenPos.Play(true);
		}
		else
		{
			this.mTweenPos.Play(false);
		}
	}

	public bool IsShowing()
	{
		return mShowing;
	}
}
