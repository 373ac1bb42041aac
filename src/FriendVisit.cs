/// <summary>
/// Holds a visited user's serial (-1 until set), a baby profile and five Prop slots indexed by
/// define.eProp, all created once in the constructor.
/// </summary>
public class FriendVisit : Save
{
	private long m_lUserSerial = -1;
	private BabyProfile m_pBaby = new BabyProfile();
	private Prop[] m_Prop = new Prop[5];
	
	public FriendVisit(define.eSave e) : base(e)
	{
		for (int i = 0; i < m_Prop.Length; i++)
		{
			m_Prop[i] = new Prop();
		}
	}
	
	public BabyProfile GetBabyProfile() { return m_pBaby; }
	
	public void SetUserSerial(long lUserSerial) { m_lUserSerial = lUserSerial; }
	public long GetUserSerial() { return m_lUserSerial; }
	
	public void SetProp(define.eProp e, Prop pRef)
	{
		// Copies the fields into the existing slot instead of keeping pRef, so later edits to pRef
		// do not reach it.
		Prop prop = m_Prop[(int)e];
		prop.m_e = pRef.m_e;
		prop.m_iAddSlot = pRef.m_iAddSlot;
		prop.m_iExp = pRef.m_iExp;
		prop.m_iLv = pRef.m_iLv;
	}
	
	public Prop GetProp(define.eProp e) { return m_Prop[(int)e]; }

} // class FriendVisit
