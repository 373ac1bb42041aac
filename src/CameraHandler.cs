/*
 * Orbits a camera around a Baby target within degree limits. Set stores the limits, Rotate adds
 * and clamps angle deltas, and RefreshRotate rebuilds the camera pose from those absolute angles.
 * RotateAndPosToOrin either resets the pose at once or starts a smooth return that Update drives
 * each frame. Calling Rotate cancels that return.
 */
using UnityEngine;

public class CameraHandler
{
	private Baby m_pTarget;
	private Camera m_pCamera;
	
	private float m_fHoriDegree;
	private float m_fVertDegree;
	
	
	private float m_fMaxLeftDegree;
	private float m_fMaxRightDegree;
	private float m_fMaxUpDegree;
	private float m_fMaxDownDegree;
	
	//for smooth set
	private bool m_IsSmooth;
	private float m_fAccumSec;
	
	public CameraHandler ()
	{
	}

	public void Set(Baby pTarget, Camera pCamera,float fMaxLeftDegree = 30.0f, 
	                float fMaxRightDegree = 30.0f,
	                float fMaxUpDegree  = 20.0f, 
	                float fMaxDownDegree = 7.5f)
	{
		m_fMaxLeftDegree = fMaxLeftDegree;
		// Stored negated, so right and down act as lower bounds. The defaults give −30 to 30
		// horizontally and −7.5 to 20 vertically.
		m_fMaxRightDegree = -fMaxRightDegree;
		m_fMaxUpDegree = fMaxUpDegree;
		m_fMaxDownDegree = -fMaxDownDegree;
		
		m_pTarget = pTarget;
		m_pCamera = pCamera;
	}
	
	public bool IsTurnningToOrigin()
	{
		return m_IsSmooth;
	}

	public void RotateAndPosToOrin(bool IsSmooth)
	{
		if(null == m_pCamera || m_pTarget == null)
		{
			return;
		}

		if(IsSmooth)
		{
			m_IsSmooth = true;
			m_fAccumSec = 0.0f;
		}
		else
		{
			m_pCamera.transform.localPosition = Vector3.zero;
			m_pCamera.transform.localRotation = Quaternion.identity;
			
			m_fHoriDegree = 0.0f;
			m_fVertDegree = 0.0f;
		}
		
	}
	public void Rotate(float fXDegree, float fYDegree)
	{
		if(null == m_pCamera || m_pTarget == null)
		{
			return;
		}
		m_IsSmooth = false;
		m_fHoriDegree += fXDegree;
		// Example: at 25 with +10 the sum is 35, which is clamped to 30.
		if(m_fHoriDegree >= m_fMaxLeftDegree)
		{
			m_fHoriDegree = m_fMaxLeftDegree;
		}
		else if(m_fHoriDegree <= m_fMaxRightDegree)
		{
			m_fHoriDegree = m_fMaxRightDegree;
		}
		
		m_fVertDegree += fYDegree;
		if(m_fVertDegree >= m_fMaxUpDegree)
		{
			m_fVertDegree = m_fMaxUpDegree;
		}
		else if(m_fVertDegree <= m_fMaxDownDegree)
		{
			m_fVertDegree = m_fMaxDownDegree;
		}
		
		RefreshRotate(m_fHoriDegree, m_fVertDegree);
	}
	private void RefreshRotate(float fHoriDegree, float fVertDegree)
	{
		
		// The local pose is reset every refresh, so the angles are applied as absolutes from the
		// parent's origin rather than added on.
		m_pCamera.transform.localPosition = Vector3.zero;
		m_pCamera.transform.localRotation = Quaternion.identity;
		
		
		Vector3 V0 = m_pTarget.GetWorldPosition();
		
		// fDist is the target's depth along the unrotated forward, and V1 is the point at that
		// depth used as pivot. Example: target 10 units ahead gives fDist 10.
		float fDist = Vector3.Dot(m_pCamera.transform.forward , V0 - m_pCamera.transform.position);
		Vector3 V1 = m_pCamera.transform.forward * fDist + m_pCamera.transform.position;
		
		
		//horizontal rotate
		Quaternion rot = Quaternion.AngleAxis(fHoriDegree, Vector3.up);	
		// Yaw about world up is applied first, then pitch is multiplied on about the camera's own
		// X axis.
		m_pCamera.transform.rotation = rot * m_pCamera.transform.rotation;
		
		//verticval rotate
		Quaternion rot2 = Quaternion.AngleAxis(fVertDegree, Vector3.right);
		m_pCamera.transform.rotation = m_pCamera.transform.rotation * rot2;
		
		// Tilting down shrinks the distance, with a weight of 1 at 0° and 0.8 at the down limit.
		// Example: −3.75 of −7.5 gives 0.5, so 0.9 and fDist × 0.9. The check reads the field,
		// which both callers pass in.
		if(m_fVertDegree < 0.0f)
		{
			float fWeight = 1.0f - Mathf.Abs(m_fVertDegree)/Mathf.Abs(m_fMaxDownDegree) ;
			fWeight = (fWeight * 0.2f) + 0.8f;
			fDist *= fWeight;
		}
		
		// The camera is backed off from the pivot along its new forward, so the pivot stays
		// centred on screen.
		m_pCamera.transform.position = V1 + m_pCamera.transform.forward * -fDist;
	}
	public void Update(float dt)
	{
		if(null == m_pCamera || m_pTarget == null)
		{
			return;
		}

		if(m_IsSmooth)
		{
			m_fAccumSec += dt;
			if(m_fAccumSec >= 1.0f)
			{
				// t is capped at 1, so the angles reach exactly zero one second after the return
				// starts.
				m_fAccumSec = 1.0f;
			}
			float t = m_fAccumSec;
			// t is the total elapsed time, not dt, so the decay speeds up. Example: 20° with dt
			// 0.25 gives 15, 7.5, 1.875, then 0.
			m_fHoriDegree = m_fHoriDegree* (1.0f -t);
			m_fVertDegree = m_fVertDegree * (1.0f - t);
			
			RefreshRotate(m_fHoriDegree, m_fVertDegree);
		}
	}
}
