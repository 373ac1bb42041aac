/*
 * Confirmation popup that shows a new baby's name, constellation, birth date and sex, and reports
 * the player's choice through a callback. Show must run before either button is clicked, because
 * both buttons hide the popup and pass true or false to the callback it stores.
 */
using UnityEngine;
using System;

public class BabyCreateConfirmPopup : MonoBehaviour
{
    public static BabyCreateConfirmPopup ins;

    public UILabel NameLabel;
    public UILabel ConstellLabel;
    public UILabel BirthLabel;
    public UILabel SexLabel;

    Action<bool> mOnClose;

    void Awake()
    {
        ins = this;
        gameObject.SetActive(false);
    }

    public void Show(Action<bool> pOnClose, string strName, string strConstell, string strBirth, string strSex)
    {
        gameObject.SetActive(true);

        mOnClose = pOnClose;

        NameLabel.text = strName;
        ConstellLabel.text = strConstell;
        BirthLabel.text = strBirth;
        SexLabel.text = strSex;
    }

    public void OnClickOkButton()
    {
        gameObject.SetActive(false);
        mOnClose(true);
    }

    public void OnClickCancelButton()
    {
        gameObject.SetActive(false);
        mOnClose(false);
    }
}
