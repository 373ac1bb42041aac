/*
 * Holds the visited member's user serial, baby profile and five prop slots indexed by
 * define.eProp.
 */
using UnityEngine;

public class SchoolMemberVisit : Save
{
    /// <summary>
    /// Stays -1 until SetUserSerial is called.
    /// </summary>
    private long m_lUserSerial = -1;
    BabyProfile m_pBaby = new BabyProfile();
    /// <summary>
    /// The constructor fills every slot, so SetProp copies fields into an existing Prop rather than
    /// storing the caller's object.
    /// </summary>
    Prop[] m_Prop = new Prop[5];

    public SchoolMemberVisit(define.eSave e) : base(e) 
    {
        for(int i=0; i<m_Prop.Length; i++)
            m_Prop[i] = new Prop();
    }

    public BabyProfile GetBabyProfile()
    {
        return m_pBaby;
    }

    public void SetUserSerial(long lUserSerial)
    {
        m_lUserSerial = lUserSerial;
    }

    public long GetUserSerial()
    {
        return m_lUserSerial;
    }

    public void SetProp(define.eProp e, Prop pRef)
    {
        Prop pProp = m_Prop[(int)e];
        pProp.m_e = pRef.m_e;
        pProp.m_iAddSlot = pRef.m_iAddSlot;
        pProp.m_iExp = pRef.m_iExp;
        pProp.m_iLv = pRef.m_iLv;
    }

    public Prop GetProp(define.eProp e)
    {
        return m_Prop[(int)e];
    }
}
