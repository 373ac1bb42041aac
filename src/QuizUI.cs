/*
 * Runs one quiz question. It picks a random quiz, reveals its layers in a timed sequence with the
 * question typed out letter by letter, takes a yes or no answer, then plays a rotation tween and
 * hands off to QuizResultUI. UpdateContents only chooses the quiz code; the question text is drawn
 * from that code during OnVisible's delay sequence. OnClick records the answer and starts the
 * tween after half a second. Once the tween has switched itself off, OnUpdate hides this screen
 * and passes the code and answer to the result screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuizUI : UI
{
    int m_iQuizCode = -1;
    int m_iAnswer = -1;

    UILabel m_pQuiz;
    GameObject m_pYesBtn;
    GameObject m_pNoBtn;

    List<GameObject> m_tLayer = new List<GameObject>();

    bool m_IsStart;
    TweenRotation m_pTw;

    public override void Init()
    {
        base.Init();

        m_pYesBtn = Find.FindChildObject(this.gameObject, "YesBtn");
        m_pNoBtn = Find.FindChildObject(this.gameObject, "NoBtn");
        m_pQuiz = Find.FindChildComponentLabel(this.gameObject, "Quiz");

        GameObject root = Find.FindChildObject(this.gameObject, "Root");
        m_pTw = root.GetComponent<TweenRotation>();

        // Collects children named Layer1, Layer2 and so on until a name is missing. OnVisible uses
        // the first three entries, so at least three must exist.
        int counter = 1;
        while (true)
        {
            GameObject layer = Find.FindChildObject(this.gameObject, "Layer" + counter);
            if (null == layer)
            {
                break;
            }
            m_tLayer.Add(layer);
            counter++;
        }
    }
    public override void ResetContents()
    {
        m_IsStart = false;
        m_pTw.ResetToBeginning();
        m_iQuizCode = -1;
        m_iAnswer = -1;

        // Colliders disabled by a previous answer are turned back on, and all layers start hidden
        // so OnVisible can reveal them in turn.
        m_pYesBtn.GetComponent<BoxCollider>().enabled = true;
        m_pNoBtn.GetComponent<BoxCollider>().enabled = true;

        for (int i = 0; i < m_tLayer.Count; i++)
        {
            m_tLayer[i].SetActive(false);
        }
    }
    protected override void OnUpdate(float dt)
    {
        if (m_IsStart)
        {
            if (false == m_pTw.enabled)
            {
                m_IsStart = false;

                // This screen hides before the result screen is prepared in the order reset, set
                // answer, update, show.
                this.SetVisible(false);
                QuizResultUI ui = UiMgr.ins.Get(eUI.QuizResultUI) as QuizResultUI;
                ui.ResetContents();
                ui.SetAnswer(this.m_iQuizCode, this.m_iAnswer);
                ui.UpdateContents();
                ui.SetVisible(true);                
            }
        }
    }
    public override void UpdateContents()
    {
        base.UpdateContents();

        QuizTable qTbl = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
        QuizTable.Profile pf = qTbl.GetRandomProfile();
        if(null == pf)
        {
            return;
        }

        // The label starts empty because OnVisible's sequence types the question in later.
        m_pQuiz.text = string.Empty;


        m_iQuizCode = pf.code;
    }
    public override void OnClick(GameObject over)
    {
        if (m_pYesBtn == over)
        {
            m_iAnswer = 1;

            // Both buttons lose their colliders so a second tap cannot change the answer or queue
            // another tween.
            m_pYesBtn.GetComponent<BoxCollider>().enabled = false;
            m_pNoBtn.GetComponent<BoxCollider>().enabled = false;

            DelaySequence seq = m_pFW.GetDelaySequence();
            seq.Add(0, 0.5f, null, null, delegate()
            {
                m_IsStart = true;

                m_pTw.ResetToBeginning();
                m_pTw.PlayForward();
                m_pTw.enabled = true;
            });            
        }
        else if (m_pNoBtn == over)
        {
            m_iAnswer = 0;
            m_pYesBtn.GetComponent<BoxCollider>().enabled = false;
            m_pNoBtn.GetComponent<BoxCollider>().enabled = false;

            DelaySequence seq = m_pFW.GetDelaySequence();
            seq.Add(0, 0.5f, null, null, delegate()
            {
                m_IsStart = true;

                m_pTw.ResetToBeginning();
                m_pTw.PlayForward();
                m_pTw.enabled = true;
            });            
        }
    }
    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
            UITransformAnimation an = this.gameObject.GetComponentInChildren<UITransformAnimation>();
            an.enabled = true;

            m_tLayer[0].SetActive(true);//Title

            DelaySequence ds = m_pFW.GetDelaySequence();
            // A one second entry with no callbacks serves as a pause before the question layer
            // appears.
            ds.Add(0, 1.0f, null, null, null);
            ds.Add(0, 1.0f, delegate()
            {//Quiz UI
                m_tLayer[1].SetActive(true);
            },
            delegate(float fAccumSec, float fLimitSec)
            {                
                QuizTable qTbl = m_pFW.GetSave(define.eSave.QUIZ) as QuizTable;
                QuizTable.Profile pf = qTbl.GetProfile(this.m_iQuizCode);
                if (null == pf)
                {
                    return;
                }

                // The number of characters shown grows in proportion to elapsed time. For example,
                // a 20 character question at 0.5 of 1.0 seconds shows 10 characters, and the clamp
                // keeps the last frame from running past the end.
                int wordCount = (int)((pf.quiz.Length * fAccumSec) / fLimitSec);
                if (wordCount > pf.quiz.Length)
                {
                    wordCount = pf.quiz.Length;
                }

                m_pQuiz.text = pf.quiz.Substring(0, wordCount);
            },
            null);
            
            ds.Add(0, 0.5f, null, null, delegate()
            {//Yes No UI
                m_tLayer[2].SetActive(true);
            });
        }
    }
}
