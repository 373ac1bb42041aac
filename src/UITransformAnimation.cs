using System;
using UnityEngine;

/// <summary>
/// Create UI Action
/// </summary>
public class UITransformAnimation : MonoBehaviour
{
	/// <summary>
	/// Action Rotation Type
	/// </summary>
	public enum eRotAction
	{
		/// <summary> Rotation Action none </summary>
		ACTION_NOT,

		/// <summary> X angle rotation </summary>
		ACTION_ROT_X,

		/// <summary> Y angle rotation </summary>
		ACTION_ROT_Y,

		/// <summary> Z angle rotation </summary>
		ACTION_ROT_Z,
	}

	/// <summary>
	/// Location to execute the Action type
	/// </summary>
	public enum ePosAction
	{
		/// <summary> Location Action none. </summary>
		ACTION_NOT,

		/// <summary> Positional current - Coming from the left. </summary>
		ACTION_FROM_LEFT_TO_INITPOS,

		/// <summary> Location flows to the right current - Come from the right. </summary>
		ACTION_FROM_RIGHT_TO_INITPOS,

		/// <summary> Positional current - Coming from the top. </summary>
		ACTION_FROM_TOP_TO_INITPOS,

		/// <summary> Positional current - Coming from the bottom. </summary>
		ACTION_FROM_BOTTOM_TO_INITPOS,

		/// <summary> Present position - Go to the left. </summary>
		ACTION_FROM_INITPOS_TO_LEFT,

		/// <summary> Present position - Go to the right. </summary>
		ACTION_FROM_INITPOS_TO_RIGHT,

		/// <summary> Present position - Go to the top. </summary>
		ACTION_FROM_INITPOS_TO_TOP,

		/// <summary> Present position - Go to the bottom. </summary>
		ACTION_FROM_INITPOS_TO_BOTTOM,
	}

	/// <summary>
	/// Scale Action type running
	/// </summary>
	public enum eScaleAction
	{
		/// <summary> Scale Action none. </summary>
		ACTION_NOT,

		/// <summary> X (horizontal) Scale - 0 ~ Original Scale. </summary>
		ACTION_FROM_0_TO_INITSCALE_X,

		/// <summary> Y (vertical) Scale - 0 ~ Original Scale. </summary>
		ACTION_FROM_0_TO_INITSCALE_Y,

		/// <summary> XY (the entire display) Scale - 0 ~ Original Scale. </summary>
		ACTION_FROM_0_TO_INITSCALE_XY,

		/// <summary> X (horizontal) Scale - Original Scale ~ 0. </summary>
		ACTION_FROM_INITSCALE_X_TO_0,

		/// <summary> Y (vertical) Scale - Original Scale ~ 0. </summary>
		ACTION_FROM_INITSCALE_Y_TO_0,

		/// <summary> XY (the entire display) Scale - Original Scale ~ 0. </summary>
		ACTION_FROM_INITSCALE_XY_TO_0,
	}

	/// <summary>
	/// physical execution form at the end
	/// </summary>
	public enum eFinalVibrato
	{
		/// <summary> no physical action. </summary>
		ACTION_NOT,

		/// <summary> Executes the vibration up to the original size - the original size. </summary>
		ACTION_FOWARD_AND_BACK,

		/// <summary> Perform a last minute vibrations up to the original size. </summary>
		ACTION_FOWARD,

		/// <summary> Perform the last minute vibrations to the original size. </summary>
		ACTION_BACK,
	}

	/// <summary>
	/// Specify the UI camera to 2dtk ortho cam
	/// </summary>
	public Camera	UICamera			= null;

	/// <summary>
	/// eRotAction of type variables
	/// </summary>
	public eRotAction RotAction			= eRotAction.ACTION_NOT;

	/// <summary>
	/// ePosAction - a variable of type
	/// </summary>
	public ePosAction PosAction			= ePosAction.ACTION_NOT;

	/// <summary>
	/// Rotation speed
	/// </summary>
	public float rot_speed				= 1.0f;

	/// <summary>
	/// rotating time
	/// </summary>
	public int rot_count				= 1;

	/// <summary>
	/// The rate of change of the position
	/// </summary>
	public float pos_speed				= 1.0f;

	/// <summary>
	/// eScaleAction of type variables
	/// </summary>
	public eScaleAction ScaleAction		= eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY;

	/// <summary>
	/// The rate of change of the scale
	/// </summary>
	public float scale_speed			= 6.0f;

	/// <summary>
	/// Factors scale up
	/// </summary>
	public float scale_factor			= 0.5f;

	/// <summary>
	/// Physical action variables
	/// </summary>
	public eFinalVibrato FinalVibrato	= eFinalVibrato.ACTION_FOWARD;

	/// <summary>
	/// Imperceptible vibration speed 
	/// </summary>
	public float virato_speed			= 7.5f;

	/// <summary>
	/// Imperceptible vibration of the maximum vibration scale &lt;= 1
	/// </summary>
	public float virato_max_scale		= 0.075f;

	/// <summary>
	/// Captured in Awake. Every animation starts from, or returns to, these values.
	/// </summary>
	private Vector3		m_InitLocalPos		= Vector3.zero;
	private Quaternion	m_InitLocalRot		= Quaternion.identity;
	private Vector3		m_InitLocalScale	= Vector3.one;

	private float m_fRotDegree;
	/// <summary>
	/// T values start at 1, so nothing animates until RepostionToStartPlace resets them to 0.
	/// </summary>
	private float m_fRotT				= 1.0f;

	private float m_fPosT				= 1.0f;
	private Vector3 m_StartPos			= Vector3.zero;
	private Vector3 m_EndPos			= Vector3.zero;

	private float m_fScaleT				= 1.0f;

	private float m_fVibratoT			= 1.0f;
	private Vector3 m_StartScale		= Vector3.zero;
	private Vector3 m_EndScale			= Vector3.zero;
	private bool m_IsFowardVibrato		= true;
	private bool m_IsStart				= false;

	/// <summary>
	/// Ticks from Environment.TickCount, used to measure real elapsed time between Update calls.
	/// </summary>
	private int m_iPrevMSec				= 0;

	void Awake ()
	{
		m_InitLocalPos = gameObject.transform.localPosition;
		m_InitLocalRot = gameObject.transform.localRotation;
		m_InitLocalScale = gameObject.transform.localScale;
		// Marks Awake as done, so OnEnable and OnDisable act only after the initial pose is
		// captured.
		m_IsStart = true; 
	}

	void Start ()
	{
		RepostionToStartPlace();
	}

	void OnEnable ()
	{
		if ( m_IsStart )
		{
			// Re-enabling the object replays the animation from its start pose.
			RepostionToStartPlace();
		}
	}

	void OnDisable ()
	{
		if ( m_IsStart )
		{
			// A huge step pushes every T to 1 at once, so disabling snaps the object to its final
			// pose.
			float dt = 65535.0f;
			bool IsFinishRot = true;
			bool IsFinishPos = true;
			bool IsFinishScale = true;

			// Rotation: finishes when the remaining degree is used up
			if (eRotAction.ACTION_NOT != RotAction)
			{
				UpdateRotAction(dt, out IsFinishRot);
			}

			// Position: finishes when its time reaches 1
			if (ePosAction.ACTION_NOT != PosAction)
			{
				UpdatePosAction(dt, out IsFinishPos);
			}

			// Scale: finishes when its time reaches 1
			if (eScaleAction.ACTION_NOT != ScaleAction){
				UpdateScaleAction(dt, out IsFinishScale);
			}

			// Final vibrato once every other action has finished
			if (IsFinishRot && IsFinishPos && IsFinishScale){
				if (eFinalVibrato.ACTION_NOT != FinalVibrato)
				{
					bool IsFinish = true;
					UpdateVibratoAction(dt, out IsFinish);
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Uses real milliseconds rather than Time.deltaTime, so the animation keeps running while
		// time scale is 0.
		int iCurMSec = Environment.TickCount;
		// For example, a 16 ms gap between calls gives a step of 0.016 seconds.
		float fCurSec = (float)( (iCurMSec - m_iPrevMSec) / 1000.0f);
		m_iPrevMSec = iCurMSec;

		bool IsFinishRot = true;
		bool IsFinishPos = true;
		bool IsFinishScale = true;

		// Rotation: finishes when the remaining degree is used up
		if (eRotAction.ACTION_NOT != RotAction){
			UpdateRotAction(fCurSec, out IsFinishRot);
		}

		// Position: finishes when its time reaches 1
		if (ePosAction.ACTION_NOT != PosAction){
			UpdatePosAction(fCurSec, out IsFinishPos);
		}

		// Scale: finishes when its time reaches 1
		if (eScaleAction.ACTION_NOT != ScaleAction){
			UpdateScaleAction(fCurSec, out IsFinishScale);
		}

		// Final vibrato once every other action has finished
		if (IsFinishRot && IsFinishPos && IsFinishScale){
			if (eFinalVibrato.ACTION_NOT == FinalVibrato){
				enabled = false;
			}
			else{
				bool IsFinish = true;
				UpdateVibratoAction(fCurSec, out IsFinish);
				if ( IsFinish )
				{
					enabled = false;
				}
			}
		}
	}

	// 읽은 정보를 다시 원위치 시킴
	public void RepostionToStartPlace ()
	{
		// Camera 지정
		this.UICamera = Framework.ins.GetUIMainCamera();

		// Total degrees still to turn. A rot_count of 2 gives 720.
		m_fRotDegree	= (360 * rot_count);
		m_fRotT			= 0.0f;

		m_fPosT			= 0.0f;
		m_fVibratoT		= 0.0f;
		m_IsFowardVibrato = true;
		
		m_fScaleT = 0.0f;
		// Resets the tick base, so the first Update step measures only from this reset.
		m_iPrevMSec = Environment.TickCount;

		// Offsets span one full view. With aspect 16/9 and orthographicSize 1, the width is about
		// 3.56 and the height 2 local units.
		float fWidth	= UICamera.aspect * UICamera.orthographicSize * 2.0f;
		float fHeight	= UICamera.orthographicSize * 2.0f;

		// Location processing
		switch (PosAction)
		{
        case ePosAction.ACTION_FROM_LEFT_TO_INITPOS:
			m_StartPos		= m_InitLocalPos;
			m_StartPos.x	-= fWidth;
			m_EndPos		= m_InitLocalPos;
      		break;

        case ePosAction.ACTION_FROM_INITPOS_TO_LEFT:
  			m_StartPos		= m_InitLocalPos;
			m_EndPos		= m_InitLocalPos;
			m_EndPos.x		-= fWidth;
      		break;

        case ePosAction.ACTION_FROM_RIGHT_TO_INITPOS:
			m_StartPos		= m_InitLocalPos;
			m_StartPos.x	+= fWidth;
			m_EndPos		= m_InitLocalPos;
      		break;

        case ePosAction.ACTION_FROM_INITPOS_TO_RIGHT:
			m_StartPos		= m_InitLocalPos;
			m_EndPos		= m_InitLocalPos;
			m_EndPos.x	+= fWidth;
      		break;

        case ePosAction.ACTION_FROM_TOP_TO_INITPOS:
			m_StartPos		= m_InitLocalPos;
			m_StartPos.y	+= fHeight;
			m_EndPos		= m_InitLocalPos;
      		break;

        case ePosAction.ACTION_FROM_INITPOS_TO_TOP:
			m_StartPos		= m_InitLocalPos;
			m_EndPos		= m_InitLocalPos;
			m_EndPos.y		+= fHeight;
      		break;

        case ePosAction.ACTION_FROM_BOTTOM_TO_INITPOS:
			m_StartPos		= m_InitLocalPos;
			m_StartPos.y	-= fHeight;
			m_EndPos		= m_InitLocalPos;
      		break;

        case ePosAction.ACTION_FROM_INITPOS_TO_BOTTOM:
			m_StartPos		= m_InitLocalPos;
			m_EndPos		= m_InitLocalPos;
			m_EndPos.y		-= fHeight;
      		break;
			
		default:
			m_StartPos		= m_InitLocalPos;
			m_EndPos		= m_InitLocalPos;
			break;
		}

		// Scale processing
		m_StartScale.z		= 1.0f;
		m_EndScale.z		= 1.0f;

		switch (ScaleAction)
		{
        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			// Despite the enum names, "0" means scale_factor times the original scale. The default
			// 0.5 starts at half size.
			m_StartScale.x	*= scale_factor;
			m_StartScale.y	*= scale_factor;
      		break;

        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_X:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			m_StartScale.x	*= scale_factor;
      		break;

        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_Y:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			m_StartScale.y	*= scale_factor;
      		break;

        case eScaleAction.ACTION_FROM_INITSCALE_X_TO_0:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			m_EndScale.x	*= scale_factor;
      		break;

        case eScaleAction.ACTION_FROM_INITSCALE_Y_TO_0:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			m_EndScale.y	*= scale_factor;
      		break;

        case eScaleAction.ACTION_FROM_INITSCALE_XY_TO_0:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			m_EndScale.x	*= scale_factor;
			m_EndScale.y	*= scale_factor;
      		break;

		default:
			m_StartScale	= m_InitLocalScale;
			m_EndScale		= m_InitLocalScale;
			break;
		}

		// Applies the start pose immediately, so the first visible frame is already offset.
		gameObject.transform.localRotation	= m_InitLocalRot;
		gameObject.transform.localScale		= m_StartScale;
		gameObject.transform.localPosition	= m_StartPos;
	}

	// Rotation: finishes when the remaining degree is used up or its time reaches 1
	private void UpdateRotAction (float dt, out bool IsFinish)
	{
		IsFinish = false;

		if (m_fRotDegree <= 0.0f)
		{
			IsFinish = true;
			return;
		}

		// T keeps growing by rot_speed*dt and is never reset, so each step turns an ever larger
		// share of what remains.
		m_fRotT += rot_speed * dt;

		if (m_fRotT >= 1.0f)
		{
			m_fRotT = 1.0f;
			IsFinish = true;
		}

		// Each step turns degree*T and removes it from what remains. At T = 1 the whole remainder
		// is turned, so the total tends to 360*rot_count.
		float fRotDegree = m_fRotDegree * m_fRotT;
		m_fRotDegree -= fRotDegree;

		switch (RotAction)
		{
			case eRotAction.ACTION_ROT_X:
				gameObject.transform.Rotate(gameObject.transform.right, fRotDegree);
				break;

			case eRotAction.ACTION_ROT_Y:
				gameObject.transform.Rotate(gameObject.transform.up, fRotDegree);
				break;

			case eRotAction.ACTION_ROT_Z:
				gameObject.transform.Rotate(gameObject.transform.forward, fRotDegree);
				break;
		}
	}

	// Position: finishes when its time reaches 1
	private void UpdatePosAction (float dt, out bool IsFinish)
	{
		IsFinish = false;

		if (m_fPosT >= 1.0f)
		{
			IsFinish = true;
			return;
		}

		m_fPosT += pos_speed * dt;

		if (m_fPosT >= 1.0f)
		{
			m_fPosT = 1.0f;
			IsFinish = true;
		}

		switch (PosAction)
		{
			case ePosAction.ACTION_FROM_LEFT_TO_INITPOS:
			case ePosAction.ACTION_FROM_RIGHT_TO_INITPOS:
			case ePosAction.ACTION_FROM_TOP_TO_INITPOS:
			case ePosAction.ACTION_FROM_BOTTOM_TO_INITPOS:
			case ePosAction.ACTION_FROM_INITPOS_TO_LEFT:
			case ePosAction.ACTION_FROM_INITPOS_TO_RIGHT:
			case ePosAction.ACTION_FROM_INITPOS_TO_TOP:
			case ePosAction.ACTION_FROM_INITPOS_TO_BOTTOM:
				// Moves the current start a T fraction of the way to the end. Once T reaches 1 it
				// lands exactly on m_EndPos.
				Vector3	vModifyPos = m_EndPos - m_StartPos;
				vModifyPos *= m_fPosT;
				m_StartPos += vModifyPos;
				gameObject.transform.localPosition = m_StartPos;
				break;
		}
	}

	// Scale: finishes when its time reaches 1
	private void UpdateScaleAction (float dt, out bool IsFinish)
	{
		IsFinish = false;

		// Unlike position and rotation, scale has no early return, so after finishing it keeps
		// writing the end scale.
		m_fScaleT += dt * scale_speed;

		if (m_fScaleT >= 1.0f)
		{
			m_fScaleT = 1.0f;
			IsFinish = true;
		}

		switch (ScaleAction)
		{
        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY:
        case eScaleAction.ACTION_FROM_INITSCALE_XY_TO_0:
			// Linear blend from start to end scale. At T 0.5 with a factor of 0.5, the scale is
			// 0.75 of the original.
			Vector3 vNewScale = ( m_StartScale * (1.0f - m_fScaleT) ) + ( m_EndScale * m_fScaleT );
			gameObject.transform.localScale = vNewScale;
			break;

        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_X:
        case eScaleAction.ACTION_FROM_INITSCALE_X_TO_0:
			float fXVal = ( m_StartScale.x * (1.0f - m_fScaleT) ) + ( m_EndScale.x * m_fScaleT );
			// Only one axis is changed; the others keep whatever the transform already had.
			Vector3 vNewXScale = gameObject.transform.localScale;
			vNewXScale.x = fXVal;
			gameObject.transform.localScale = vNewXScale;
			break;

        case eScaleAction.ACTION_FROM_0_TO_INITSCALE_Y:
        case eScaleAction.ACTION_FROM_INITSCALE_Y_TO_0:
			float fYVal = ( m_StartScale.y * (1.0f - m_fScaleT) ) + ( m_EndScale.y * m_fScaleT );
			Vector3 vNewYScale = gameObject.transform.localScale;
			vNewYScale.y = fYVal;
			gameObject.transform.localScale = vNewYScale;
      		break;
		}
	}

	// Final vibrato: a fading wobble around the original scale
	private void UpdateVibratoAction (float dt, out bool IsFinish)
	{
		IsFinish = false;

		// Once T has reached 1, finishing is reported on the next call, after the last scale has
		// been written.
		if (m_fVibratoT >= 1.0f)
		{
			IsFinish = true;
			return;
		}

		m_fVibratoT += dt * virato_speed;

		if (m_fVibratoT >= 1.0f)
		{
			m_fVibratoT = 1.0f;
		}

		// The wobble amplitude fades linearly to 0. At T 0.5 with 0.075, the offset is 3.75% of
		// the original scale.
		Vector3 vAdjustVirato = (m_InitLocalScale * (1.0f - m_fVibratoT) * virato_max_scale);
		Vector3 vNewScale = m_InitLocalScale;

		switch (FinalVibrato)
		{
			case eFinalVibrato.ACTION_FOWARD_AND_BACK:
				if (m_IsFowardVibrato)
				{
					vNewScale.x += vAdjustVirato.x;
					vNewScale.y += vAdjustVirato.y;
				}
				else
				{
					vNewScale.x -= vAdjustVirato.x;
					vNewScale.y -= vAdjustVirato.y;
				}

			// Alternates sides on every call, so the wobble rate follows the frame rate.
			m_IsFowardVibrato = ! m_IsFowardVibrato;
			break;

			case eFinalVibrato.ACTION_FOWARD:
				vNewScale.x += vAdjustVirato.x;
				vNewScale.y += vAdjustVirato.y;
				break;
			
			case eFinalVibrato.ACTION_BACK:
				vNewScale.x -= vAdjustVirato.x;
				vNewScale.y -= vAdjustVirato.y;
				break;
		}

		gameObject.transform.localScale = vNewScale;
	}
} 
