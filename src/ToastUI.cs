/*
 * Shows queued toast messages one at a time in a single label. ShowMsg appends an Elem unless the
 * queue reports full. OnUpdate advances only the front Elem and pops it once its fade ends.
 */
using UnityEngine;
using System.Collections;

public class ToastUI : UI{
	private class Elem {
		private enum eStep {
			ENTER = 0,
			SHOW,
			FADE_OUT,
			NUM_OF_STEP,
		};

		private const float FADEOUT_SEC = 1.0f;

		public string m_pMsg = null;
		public float m_fShowSec = 0.0f;
		private float m_fAccumSec = 0.0f;
		private eStep m_eStep = eStep.ENTER;

		public Elem() {
		}

		/** @return true; 아직 동작 중임.*/
		public bool Update( float dt, UILabel pMsg ) {
			// Steps run ENTER, SHOW, FADE_OUT. ENTER discards the frame's time, and time past each
			// limit carries into the next step. Example: 0.25 seconds into the one-second fade
			// gives alpha 0.75.
			m_fAccumSec += dt;
			switch( m_eStep ) {
			case eStep.ENTER:
					pMsg.text					= m_pMsg;
					pMsg.gameObject.SetActive(true);
					pMsg.alpha					= 1.0f;
					m_eStep						= eStep.SHOW;
					m_fAccumSec					= 0.0f;
					break;

			case eStep.SHOW:
				if( m_fAccumSec >= m_fShowSec ) {
					m_fAccumSec					-= m_fShowSec;
					m_eStep						= eStep.FADE_OUT;
				}
					break;

			case eStep.FADE_OUT:
				if( m_fAccumSec >= FADEOUT_SEC ) {
					m_fAccumSec					-= FADEOUT_SEC;
					pMsg.alpha					= 0.0f;
					m_eStep						= eStep.NUM_OF_STEP;
					return false;
				} else {
					pMsg.alpha					= ( FADEOUT_SEC - m_fAccumSec ) / FADEOUT_SEC;
				}
				break;
			}

			return true;
		}
	}

	UILabel m_pMsg;
	Queue<Elem> m_tQueue = new Queue<Elem>( 10 );

	public override void Init() {
		base.Init();
		m_pMsg = Find.FindChildComponentLabel( gameObject, "Msg" );
		m_pMsg.gameObject.SetActive(false);
	}

	public override void ResetContents() {
		m_tQueue.Clear();
		m_pMsg.gameObject.SetActive(false);
	}

	protected override void OnUpdate( float dt ) {
		if( m_tQueue.IsEmpty() ) {
			return;
		}

		Elem pFront = m_tQueue.GetFront();
		bool Is = pFront.Update( dt, m_pMsg );
		if( !Is ) {
			m_tQueue.PopFront();
		}
	}

	public override void UpdateContents() {
		base.UpdateContents();
	}

	public void ShowMsg( string pMsg, float fShowSec ) {
		if( m_tQueue.IsFull() ) {
			return;
		}

		Elem pElem = new Elem();
		m_tQueue.PushBack( pElem );
		// The fields are set after PushBack, but the queue holds this same object, so they still
		// apply.
		pElem.m_pMsg		= pMsg;
		pElem.m_fShowSec	= fShowSec;
	}
}
