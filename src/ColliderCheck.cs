/*
 * Handles the player's 2D trigger contacts in a running stage and reports them to the
 * RunGameStageUI given through SetStage. Items are collected. Obstacles hurt the player, or during
 * fever are sent to a crush step. Obstacles whose name contains TRAP start a fall. While m_isTrap
 * is set, Update drags the player down until a depth limit ends the game. Update and every trigger
 * handler read m_StageUI, so SetStage must run before any contact or trap.
 */
using UnityEngine;

public class ColliderCheck : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only when empty, so the first instance to wake keeps it.
    /// </summary>
    public static ColliderCheck ins;

    #region ===================== VARIABLE
    /// <summary>
    /// 먹어야할 오브젝트.
    /// </summary>
    public GameObject Observer;

    private RunGameStageUI m_StageUI;
    /// <summary>
    /// When true, Update sinks the player each frame; Start and the game over in Update clear it.
    /// </summary>
    public bool m_isTrap;
    public bool m_bFever;

    private Vector3 vec3;
    private RunObjectMgr pMgr;
    #endregion

    #region ===================== METHOD
    // Use this for initialization
    void Awake()
    {
        if (ins == null)
            ins = this;
    }
    void Start()
    {
        vec3 = new Vector3(0, 0, 0);

        m_isTrap = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_isTrap)
        {
            if (m_StageUI.GetIsStop())
                return;
                    
            // Sinks the player 5 units per second. A stopped stage freezes the fall without
            // clearing the trap, so the fall resumes once GetIsStop turns false.
            m_StageUI.GetPlayer().transform.Translate(Vector2.down * 5.0f * Time.deltaTime);
            if(m_StageUI.GetPlayer().transform.localPosition.y < -1300 )
            {
                m_StageUI.GameOver();
                m_StageUI.SetGameOverHP();

                m_isTrap = false;
            }
        }
    }
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Item")
        {
            vec3 = coll.gameObject.transform.localPosition;

            pMgr = coll.GetComponent<RunObjectMgr>();
            m_StageUI.VisibleEffect(vec3);
            m_StageUI.GetItem(pMgr.ID);
            coll.gameObject.SetActive(false);

            pMgr.Step = 3;
        }
        else if (coll.tag == "Obstacle")
        {
            if (m_StageUI.GetIsStop())
                return;

            if (coll.name.Contains("TRAP"))
            {
                m_isTrap = true;                
            }
            else if (m_bFever)
            {
                // Example: a player at y 100 gives a threshold of 90, so an obstacle at y 95 goes
                // to step 6 and one at y 85 to step 7.
                pMgr = coll.GetComponent<RunObjectMgr>();

                // During fever, an obstacle whose y lies above the player's y minus 10 goes to
                // step 6 (crush upward); otherwise to step 7.
                if (this.gameObject.transform.localPosition.y - 10 < coll.transform.localPosition.y)
                    pMgr.Step = 6;
                else
                    pMgr.Step = 7;

                m_StageUI.FeverCollObs();
            }
            else
            {
                // Outside fever, a hit counts only while Damageable is true; it then calls CollObs
                // and logs collision 1.
                if (m_StageUI.Damageable)
                {
                    m_StageUI.CollObs();
                    m_StageUI.SetLogCollision(1);
                }
            }
        }

    }
    public void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Obstacle")
        {
            if (m_StageUI.GetIsStop())
                return;

            if (coll.name.Contains("TRAP"))
            {
                // Leaving a trap below basePos.y sets the fall again and nudges the player left 2
                // units per second of frame time. Below -960 the game ends at once; otherwise
                // basePos.y is set to -330.
                if (m_StageUI.GetPlayer().transform.localPosition.y < m_StageUI.basePos.y)
                {
                    m_isTrap = true;

                    m_StageUI.GetPlayer().transform.Translate(Vector2.right * (-2.0f) * Time.deltaTime);
                    if (m_StageUI.GetPlayer().transform.localPosition.y < -960)
                    {
                        m_StageUI.GameOver();
                        m_StageUI.SetGameOverHP();
                    }
                    else
                        m_StageUI.basePos.y = -330;
                }
            }

        }
    }
    public void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.tag == "Obstacle")
        {
            if (m_StageUI.GetIsStop())
                return;

            if (coll.name.Contains("TRAP"))
            {
                if (m_StageUI.GetPlayer().transform.localPosition.y < -960)
                {
                    m_StageUI.SetGameOverHP();
                }
            }
        }

    }

    public void SetStage(RunGameStageUI stage)
    {
        m_StageUI = stage;
    }


    /// <summary>
    /// Write-only setter for m_bFever, which OnTriggerEnter2D reads to choose between crushing an
    /// obstacle and taking damage.
    /// </summary>
    public bool Fever
    {
        set { m_bFever = value; }
    }

    #endregion
}
