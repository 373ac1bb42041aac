/*
 * Holds an XmlText of display strings and formats text for display. Set stores the XmlText
 * reference; the day-hour-minute-second helper delegates to Func; GetDateString joins date parts;
 * and the GetParamString overloads fill {n} placeholders in a template. Each GetParamString
 * overload catches a formatting exception, logs it with Debug.LogException and returns the
 * template unchanged instead of throwing.
 */
using UnityEngine;
using System;
using System.Xml;

public class Text : Save
{
    /// <summary>
    /// Holds the instance passed to Set, not a copy, so later assignments to that XmlText's fields
    /// are seen here; it is null until Set is called.
    /// </summary>
    public XmlText m_Text;

    public Text(define.eSave eID) : base(eID) {
    }

    public void Set(XmlText p) {
        m_Text = p;
    }

    public string GetDayHourMinSecStringFromSec(uint sec)
    {
        // Passes the unit suffixes d, h, m and s to Func.GetDayHourMinSecFromSec, which builds the
        // string.
        return Func.GetDayHourMinSecFromSec(sec, "d", "h", "m", "s");
    }

    public string GetDateString(byte bMonth, byte bDay, byte bHour, byte bMinute)
    {
        // Parts are not zero-padded: month 3, day 7, hour 9 and minute 5 give "3.7 9:5".
        return bMonth.ToString() + "." + 
            bDay.ToString() + " " +
            bHour.ToString() + ":" + 
            bMinute.ToString();
    }

    /// <summary>
    /// "{0} coins" with "5" gives "5 coins". A template naming a placeholder beyond the supplied
    /// arguments, such as {1} here, or one with an unmatched brace throws FormatException, and the
    /// raw template is returned. A null template throws ArgumentNullException, and null comes back.
    /// </summary>
    public string GetParamString(string tParmText, string tParam)
    {
        string tString = tParmText;
        try
        {
            tString = string.Format(tString, tParam);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, int iParam)
    {
        string tString = tParmText;
        try
        {
            // int.ToString with no format writes plain digits, using the current culture's
            // negative sign.
            tString = string.Format(tString, iParam.ToString());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, string pParam1, string pParam2)
    {
        string tString = tParmText;
        try
        {
            // Arguments the template does not reference are ignored; a placeholder with no
            // matching argument falls into the catch and leaves the template as it was.
            tString = string.Format(tString, pParam1, pParam2);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, string pParam1, string pParam2, string pParam3)
    {
        string tString = tParmText;
        try
        {
            tString = string.Format(tString, pParam1, pParam2, pParam3);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, string pParam1, string pParam2, string pParam3, string pParam4)
    {
        string tString = tParmText;
        try
        {
            tString = string.Format(tString, pParam1, pParam2, pParam3, pParam4);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, string pParam1, string pParam2, string pParam3, string pParam4, string pParam5)
    {
        string tString = tParmText;
        try
        {
            tString = string.Format(tString, pParam1, pParam2, pParam3, pParam4, pParam5);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, byte bParam)
    {
        string tString = tParmText;
        try
        {
            // A byte becomes its decimal digits, so 7 is inserted as "7".
            tString = string.Format(tString, bParam.ToString());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, uint uiParam)
    {
        string tString = tParmText;
        try
        {
            // The uint is converted to digits before formatting, so the template receives a string
            // argument; a numeric format such as {0:N0} then has no effect on it.
            tString = string.Format(tString, uiParam.ToString());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }

    public string GetParamString(string tParmText, float fParam)
    {
        string tString = tParmText;
        try
        {
            // float.ToString uses the current culture, so 1.5 appears as "1,5" where the decimal
            // separator is a comma, and very large values such as 1e20 appear as "1E+20".
            tString = string.Format(tString, fParam.ToString());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return tString;
    }
}
