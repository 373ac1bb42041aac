/*
 * Moves one scene object through a step machine that LateUpdate runs each frame: other code sets
 * Step, and the object then shows its sprite, slides along local X, hides, parks, or spins away in
 * a crush effect. LinkObject must run before any step that shows or hides sprites, since it fills
 * m_pSprite and, for objects tagged Obstacle, m_pSprite2. Once local X is -1500 or less the
 * sprites are hidden, rotation reset and the GameObject deactivated.
 */
using UnityEngine;

public class RunObjectMgr : MonoBehaviour 
{
	public enum eObject{
		EOBJECT,
		SCORE,
		BOOSTER,
		POTION,
		MAGNET,
		OBSTACLE_L,
		OBSTACLE_S,
		OBSTACLE_S2,
		COIN,
		ITEM_NOMAL,
		ITEM_BRONZE,
		ITEM_SILVER,
		ITEM_GOLD,
		ITEM_DIA,
		ITEM_RECO_1,
		ITEM_RECO_2,
		ITEM_RECO_3,
		ITEM_RECO_4,
		ITEM_JUMP_1,
		ITEM_JUMP_2,
		ITEM_JUMP_3,
		ITEM_JUMP_4,
		ITEM_HAPPY,
		ITEM_NUTRI,
		DOUBLE_POTION,
		SUPERBOOSTER,
		EVENT_OBJ1,
		EVENT_OBJ2,
		EVENT_OBJ3,
		EVENT_OBJ4,
		EVENT_OBJ5,
		EVENT_OBJ6,
		EVENT_OBJ7,
		EVENT_OBJ8,
		EVENT_OBJ9,
        OBSTACLE_TRAP_S,
        OBSTACLE_TRAP_L,
		END_OF_EOBJECT,
	}
	public eObject m_ID	= eObject.END_OF_EOBJECT;
	/// <summary>
	/// Local units per second along X; the default negative value moves the object toward the -1500
	/// cutoff.
	/// </summary>
	float speed		= -12.0f;
	/// <summary>
	/// 1 shows m_pSprite, any other value m_pSprite2; set through ChangeImage and read by ObjectOn.
	/// </summary>
	int m_iStat		= 1;

	GameObject m_pSprite;
	GameObject m_pSprite2;
	
	Transform tmp;

	float m_fEffectTime = 0.0f;

    bool m_bStop = false;

	/// <summary>
	/// Steps: 1 shows the sprite then moves, 2 moves unless stopped, 3 hides then parks, 4 parks
	/// past the cutoff, 6 and 7 run the upward and downward crush; 0, 5 and 8 do nothing.
	/// </summary>
	int m_iStep = 0;

	void Start ()
	{
	}
	
	void LateUpdate ()
	{
		switch(m_iStep)
		{
		case 1:
			ObjectOn(true); 
			m_iStep = 2;
			break;
				
		case 2 :
			if (m_bStop == false)
			transform.localPosition	+= new Vector3(speed * Time.deltaTime, 0.0f, 0.0f);
			break;

		case 3:
			ObjectOn(false);
			m_iStep = 4;
			break;
			
		case 4:
			// -1501 is past the cutoff below, so this same frame deactivates the object.
			transform.localPosition = new Vector3(-1501.0f, 0.0f, 0.0f);
			break;

		case 5:
            break;
		
		case 6:																		//Crush
			CrushObstacle(true);
			break;

		case 7:
			CrushObstacle(false);
			break;

        case 8:																			
            break;			
		}

		if (gameObject.transform.localPosition.x <= -1500)
		{
           if(tag =="Item")
			{
				ObjectOn (false);
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.SetActive (false);
			}
			else
			{
				ObjectOn (false);
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.SetActive(false);	
			}
			if(gameObject.tag =="Obstacle")
			{
				ObjectOn (false);
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.SetActive (false);
			}
			else
			{
				ObjectOn (false);
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.SetActive(false);	
			}
            
		}

	}

	/// <summary>
	/// After more than one second of accumulated frame time, resets the timer and returns to step 2
	/// so movement resumes; LateUpdate does not call it.
	/// </summary>
	public void EffectWait()
	{
		m_fEffectTime += Time.deltaTime;

		if (m_fEffectTime > 1.0f)
		{
			m_fEffectTime	= 0.0f;
			m_iStep = 2; 
		}
	}

	public void ObjectOn(bool isActive)
	{
		if(m_iStat == 1)
		{
			m_pSprite.SetActive(isActive);					//Image ON

			if(gameObject.tag == "Obstacle")
			{
				m_pSprite2.SetActive(false);    //image OFF
			}
		}

		else
		{
			m_pSprite.SetActive(false);				//Image OFF
			m_pSprite2.SetActive(isActive);    //image ON
		}

	}

	public bool GetObjectStat()
	{
		return m_pSprite.activeSelf;
	}

	public eObject ID
	{
		get 
		{
			return m_ID;
		}
	}
	
	public int Step
	{
		get
		{
			return m_iStep;
		}

		set
		{
			m_iStep = value;
		}
	}

	public float SetSpeed
	{
		get
		{
			return speed;
		}

		set
		{
			speed = value;
		}
	}

	public bool Stop
	{
		set
		{
			m_bStop = value;
		}
	}

	public void LinkObject()
	{
		m_pSprite = Find.FindChildObject(gameObject, "sprite");
		if(gameObject.tag == "Obstacle")
		{
			m_pSprite2 = Find.FindChildObject(gameObject, "sprite2");
			m_pSprite2.SetActive (false);
		}
	}

	public void ChangeImage(int stage)			//ImageOn
	{
		m_iStat = stage;
		if(gameObject.tag == "Obstacle")
		{
			if(m_iStat == 1)
			{
				m_pSprite.SetActive(true);
				m_pSprite2.SetActive(false);
			}
			else
			{
				m_pSprite.SetActive(false);
				m_pSprite2.SetActive(true);
			}
		}
	}

	/// <summary>
	/// For 1.5 seconds spins 20 degrees per frame and moves by -speed per second along X and half
	/// of speed along Y, upward when Up is true and speed is negative; then resets timer and
	/// rotation and goes to step 3.
	/// </summary>
	public void CrushObstacle(bool Up)
	{
		m_fEffectTime += Time.deltaTime;
		if(m_fEffectTime<1.5)
		{
		gameObject.transform.Rotate(new Vector3(0, 0, -20));		//빙글
		
		float temp;
		if(Up){
			temp = -speed;}
		else{

		temp = speed;}
		gameObject.transform.localPosition  +=new Vector3(-speed *  Time.deltaTime,temp*Time.deltaTime/2 , 0.0f);   //날라감
		}
		else
		{
			m_iStep = 3;
			m_fEffectTime = 0;
			transform.localRotation = Quaternion.identity;
		}

	}

	public void Crusheff(GameObject player)										//Crush함수 
	{
		m_iStep = 6;
	}
}
