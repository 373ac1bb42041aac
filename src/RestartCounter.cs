using UnityEngine;

public class RestartCounter : MonoBehaviour {
	
	/// <summary>
	/// Starts at -1, so IsRestarted becomes true only after the second IncOne.
	/// </summary>
	int m_iCounter	= -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void IncOne() 
	{
		++m_iCounter;
	}

	public bool IsRestarted() 
	{
        if (0 < m_iCounter)
            return true;

        return false;
	}
}
