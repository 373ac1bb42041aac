/*
 * Wraps a GameObject holding an Animation component and drives it by enum. SetContainer attaches
 * the object, destroying any previous different one, makes sure an Animation component exists and
 * looks up the head child. BindAni registers clips under e.ToString() in both a dictionary and the
 * component. PlayAni, StopAni and IsPlayingAni use those names. LateUpdate turns the head toward
 * an optional look-at target. The transform accessors pass straight through to the container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Baby
{/// <summary>
/// 아기를 표현할 애니메이션 오브젝트
/// </summary>
	private GameObject m_pContainer;
	private Animation m_pAni;
	
	/// <summary>
	/// Its keys mirror the clips added to m_pAni, and PlayAni and RemoveAni check them before
	/// touching the component.
	/// </summary>
	private Dictionary<define.eAni, AnimationClip> m_tAni = new Dictionary<define.eAni, AnimationClip>();


	private GameObject m_pHead;
	private GameObject m_pLookAtTarget;

	/// <summary>
	/// Set only when PlayAni actually issues a play; it holds the enum's default value until then.
	/// </summary>
	private define.eAni mLastPlayAni;
	
	
	public Baby()
	{
		
	}
	public void Destroy()
	{
		if(null != m_pContainer)
		{
			// Detaching first takes the object out of its parent's hierarchy at once, because
			// GameObject.Destroy only takes effect later in the frame.
			m_pContainer.transform.parent = null;
			GameObject.Destroy(m_pContainer);
			m_pContainer = null;
		}
		m_pHead = null;
		m_pLookAtTarget = null;
		// Clips must be bound again after a new container is set.
		m_tAni.Clear();
	}
	
	
	/****************************************************
	 * 
	 * 프로퍼티
	 * 
	 ****************************************************/
	
	public void SetContainer(GameObject gameObject)
	{/// <summary>
	/// 아기 오브젝트 설정
	/// </summary>
		if(m_pContainer != gameObject )
		{
			// Only a different object triggers Destroy, so passing the current container again
			// keeps its clips; passing null destroys the current one and leaves the Baby empty.
			Destroy();
		}
		
		m_pContainer = gameObject;
		if(null == m_pContainer)
		{
			return;
		}
		// Reuses an existing Animation component or adds one, so that BindAni has a component to
		// add clips to.
		m_pAni = m_pContainer.GetComponent<Animation>();
		if(null == m_pAni )
		{
			m_pAni = m_pContainer.AddComponent<Animation>();
		}
		// LateUpdate rotates this object; a missing head is only logged.
		m_pHead = Find.FindChildObject( m_pContainer, "Bip001 Head");
		if(null == m_pHead)
		{
			Debug.LogError("if(null == m_pHead)");
		}

		
	}
	public GameObject GetContainer()
	{
		return m_pContainer;
	}
	
	public bool IsVisible()
	{
		if(null == m_pContainer)
		{
			return false;
		}
		return m_pContainer.activeSelf;
	}
	public void SetVisible(bool Is)
	{
		if(null == m_pContainer)
		{
			return;
		}
		// SetActive is called only when the requested state differs from the current one.
		if(Is)
		{
			if(m_pContainer.activeSelf)
			{
				return;
			}
			else
			{
				m_pContainer.SetActive(Is);
			}
		}
		else
		{
			if(m_pContainer.activeSelf)
			{
				m_pContainer.SetActive(Is);
			}
			else
			{
				return;
			}
		}
	}
	public void SetLookAtTarget(GameObject pTarget)
	{
		m_pLookAtTarget = pTarget;
	}
	public void Update(float dt)
	{
		
	}
	public void LateUpdate(float dt)
	{
		if(null == m_pContainer)
		{
			return;
		}
		if(null == m_pLookAtTarget)
		{
			return;
		}
		
		// The first pass works in the horizontal plane. The target direction and the head forward
		// are flattened (y = 0) and normalized, and the sign of their dot product tells whether
		// the target is in front of the head or behind it.
		Vector3 V0 = m_pLookAtTarget.transform.position - m_pHead.transform.position;
		V0.y = 0;
		V0.Normalize();
		
		Vector3 V1 = m_pHead.transform.forward;
		V1.y = 0;
		V1.Normalize();
		
		float fDot = Vector3.Dot(V0, V1);
		if(fDot > 0.0f)
		{
			Vector3 V2 = m_pHead.transform.up;
			V2.y = 0;
			V2.Normalize();
			// fDot2 is the cosine between the flattened target direction and the flattened head
			// up. Acos turns it into an angle about local X, for example 0 gives 90 degrees. The
			// angle is positive in front and negated behind; a dot of 0 or of 1 or more applies
			// nothing.
			float fDot2 = Vector3.Dot(V0, V2);
			
			if(fDot2 < 1.0f)
			{
				float fRad = Mathf.Acos(fDot2);
				float fAngle = fRad * Mathf.Rad2Deg;
				Quaternion rot = Quaternion.AngleAxis(fAngle, Vector3.right);
				m_pHead.transform.localRotation = m_pHead.transform.localRotation * rot;
			}
		}
		else if(fDot < 0.0f)
		{
			Vector3 V2 = m_pHead.transform.up;
			V2.y = 0;
			V2.Normalize();
			float fDot2 = Vector3.Dot(V0, V2);
			
			if(fDot2 < 1.0f)
			{
				float fRad = Mathf.Acos(fDot2);
				float fAngle = -fRad * Mathf.Rad2Deg;
				Quaternion rot = Quaternion.AngleAxis(fAngle, Vector3.right);
				m_pHead.transform.localRotation = m_pHead.transform.localRotation * rot;
			}
		}
		
		
		// The second pass uses the full 3D direction. It rotates about local Z only when the
		// target is on the head's negative right side, by the angle between that direction and the
		// head up.
		Vector3 V3 =m_pLookAtTarget.transform.position - m_pHead.transform.position;
		V3.Normalize();

		Vector3 V4 = m_pHead.transform.right;
		V4.Normalize();
		
		float fDot3 = Vector3.Dot(V3, V4);
		if(fDot3 >  0.0f)
		{
			
		}
		else if(fDot3< 0.0f)
		{
			Vector3 V5 = m_pHead.transform.up;
			float fDot4 = Vector3.Dot(V3, V5);
			
			if(fDot4 < 1.0f)
			{
				float fRad = Mathf.Acos(fDot4);
				float fAngle = fRad * Mathf.Rad2Deg;
				Quaternion rot = Quaternion.AngleAxis(fAngle, Vector3.forward);

				// The NaN check only logs, and the rotation is applied either way.
				if(float.IsNaN(rot.x) == true)
				{
					Debug.Log("if(floatNN");
				}
				m_pHead.transform.localRotation = m_pHead.transform.localRotation * rot;
			}
		}
		
	}
	public void BindAni(AnimationClip pClip, define.eAni e)
	{/// <summary>
	/// 아기에 애니메이션을 바인드 하는 메소드
	/// </summary>
		if(null == pClip)
		{
			return;
		}
		// Null clips and repeated binds of the same enum are ignored, so the first clip bound
		// stays.
		if(m_tAni.ContainsKey(e))
		{
			return;
		}
		m_tAni.Add(e,pClip);
		// The component clip name is the enum's ToString, which PlayAni, RemoveAni and
		// IsPlayingAni(e) all rebuild the same way.
		m_pAni.AddClip(pClip, e.ToString());
	}
	public void RemoveAni(define.eAni e)
	{
		if(false == m_tAni.ContainsKey(e))
		{
			return;
		}
		m_tAni.Remove(e);
		m_pAni.RemoveClip(e.ToString());
	}
	
	public define.eAni GetLastPlayAni()
	{
		return mLastPlayAni;
	}

	public void PlayAni(define.eAni e, bool IsCrossfade,bool IsLoop)

	{/// <summary>
	/// 아기에 애니메이션을 실행 하는 메소드
	/// </summary>
		if(false == m_tAni.ContainsKey(e))
		{
			return;
		}

		// Asking for the clip that is already playing returns before the wrap mode or mLastPlayAni
		// change, so repeated calls never restart it.
		if(m_pAni.IsPlaying(e.ToString()))
		{
			return;
		}

		// A crossfade happens only when another clip is playing; every other case stops everything
		// and plays the clip from the start.
		if(IsCrossfade)
		{
			if(m_pAni.isPlaying)
			{
				m_pAni.CrossFade(e.ToString());
			}
			else
			{
				m_pAni.Stop();
				m_pAni.Play(e.ToString(),PlayMode.StopAll); 
			}
		}
		else
		{
			if(m_pAni.isPlaying)
			{
				 m_pAni.Stop();
				m_pAni.Play(e.ToString(),PlayMode.StopAll); 
			}
			else
			{
				 m_pAni.Stop();
				m_pAni.Play(e.ToString(),PlayMode.StopAll); 
			}
		}
		if(IsLoop)
		{
			// The wrap mode is set on the component and on the clip just started, and AniSeq
			// relies on Once clips stopping.
			m_pAni.wrapMode = WrapMode.Loop;
			m_pAni[e.ToString()].wrapMode = WrapMode.Loop;

		}
		else
		{
			m_pAni.wrapMode = WrapMode.Once;
			m_pAni[e.ToString()].wrapMode = WrapMode.Once;
		}

		// Reached only after a play was issued, so skipped calls leave the previous value.
		mLastPlayAni = e;
	}

	public void StopAni()
	{/// <summary>
	/// 아기의 애니메이션을 중지하는 메소드
	/// </summary>
		if(m_pAni.isPlaying)
		{
			m_pAni.Stop();
		}
	}
	
	/// <summary>
	/// True while any clip plays; AniSeq uses this to end non-looped steps.
	/// </summary>
	public bool IsPlayingAni()
	{/// <summary>
	/// 아기가 애니메이션이 실행중인지 판단하는 메소드
	/// </summary>
		return m_pAni.isPlaying;
	}
	
	public bool IsPlayingAni(define.eAni e)
	{/// <summary>
	/// 아기의 지정한 애니메이션이 실행중인지를 판단하는 메소드
	/// </summary>
		return m_pAni.IsPlaying(e.ToString());
	}
	
	public AnimationClip GetAni(define.eAni e)
	{
		// The indexer throws KeyNotFoundException for an unbound enum, unlike the methods above,
		// which return early.
		return m_tAni[e];
	}
	
	public void SetParent(Transform pParent)
	{
		if(null == m_pContainer)
		{
			return;
		}
		m_pContainer.transform.parent = pParent;
	}
	public Transform GetParent()
	{
		if(null == m_pContainer)
		{
			return null;
		}
		return m_pContainer.transform.parent;
	}
	
	
	/// <summary>
	/// These accessors need a container to be set; unlike SetParent they have no null check.
	/// </summary>
	public void SetLocalPosition( Vector3 Pos)
	{
		m_pContainer.transform.localPosition = Pos;
	}
	public
	Vector3 GetLocalPosition()
	{
		return m_pContainer.transform.localPosition;
	}
	
	public void SetLocalRotation( Quaternion Rot)
	{
		m_pContainer.transform.localRotation = Rot;
	}
	public
	Quaternion GetLocalRotation()
	{
		return m_pContainer.transform.localRotation;
	}
	
	
	public
	void SetLocalScale(Vector3 Scale)
	{
		m_pContainer.transform.localScale = Scale;
	}
	
	
	
	
	
	public Vector3 GetWorldPosition()
	{
		return m_pContainer.transform.position;
	}
	public Quaternion GetWorldRotation()
	{
		return m_pContainer.transform.rotation;
	}
	


}
