/*
 * Wraps PlayerPrefs in typed getters and setters for language, login, item and toy slot links,
 * on/off options, notice and pause times, and per-toy flags. Every value is stored under a fixed
 * or built key, and each getter supplies its own default for a missing key. Dates are split into
 * six int keys and rebuilt to whole seconds, so milliseconds are lost.
 */
using UnityEngine;
using System;

public class Preference
{
	public static define.eLanguage GetLanguage()
	{
		// An unset key gives 0 cast to define.eLanguage.
		return (define.eLanguage)PlayerPrefs.GetInt("Language", 0);
	}

	public static void SetLanguage(define.eLanguage e)
	{
		PlayerPrefs.SetInt("Language", (int)e);
	}

	public static string GetAccountId()
	{
		string account = PlayerPrefs.GetString("Account", string.Empty);
		Debug.Log("Preference.GetAccountId = " + account);
		return account;
	}

	public static void SetAccountId(string pAccount)
	{
		PlayerPrefs.SetString("Account", pAccount);
	}

	public static string GetAccountPw()
	{
		return PlayerPrefs.GetString( "Password", string.Empty);
	}

	public static void SetAccountPw( string pPassword)
	{
		PlayerPrefs.SetString( "Password", pPassword);
	}

	public static void SetLinkToItemSlot(define.eNeed e, int iSlotIndex, int iItemCode)
	{
		Debug.Log(e.ToString() + iSlotIndex);
		// The key is the enum name plus the slot, e.g. MEAL with slot 2 gives "MEAL2"; any value
		// outside the four cases is only logged, not stored.
		switch (e)
		{
		case define.eNeed.CLEAN:		PlayerPrefs.SetInt(e.ToString()+iSlotIndex, iItemCode);	break;
		case define.eNeed.MEAL:			PlayerPrefs.SetInt(e.ToString()+iSlotIndex, iItemCode);	break;
		case define.eNeed.SLEEP:		PlayerPrefs.SetInt(e.ToString()+iSlotIndex, iItemCode);	break;
		case define.eNeed.TOILET:		PlayerPrefs.SetInt(e.ToString()+iSlotIndex, iItemCode);	break;
		default:									Debug.LogError(e.ToString());				break;
		}
	}

	public static int GetLinkedSlotItem(define.eNeed e, int iSlotIndex)
	{
		// Returns -1 for a slot never set, the same value the clear methods write.
		return PlayerPrefs.GetInt(e.ToString()+iSlotIndex, (int)-1);
	}

	public static void SetLinkToToySlot(int iSlotIndex, int iItemCode)
	{
		PlayerPrefs.SetInt("Toy_" + iSlotIndex, iItemCode);
	}

	public static int GetLinkedToySlotItem(int iSlotIndex)
	{
		return PlayerPrefs.GetInt("Toy_" + iSlotIndex, (int)-1);
	}

	public static void ClearLinkedSlotItem()
	{
		// Casts 0 through 3 to define.eNeed and writes -1 into slots 0 to 3 of each; a cast value
		// outside the four cases reaches the default branch and writes nothing.
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < 4; j++)
				SetLinkToItemSlot((define.eNeed)i, j, -1);	
	}

	public static void ClearLinkedToySlotItem()
	{
		// Writes -1 under "Toy_0" through "Toy_3".
		for (int j = 0; j < 4; j++)
			SetLinkToToySlot(j, -1);
	}

	public static void SetEnableBgSound(bool Is)
	{
		PlayerPrefs.SetInt("BgSound", Is ? 1 : 0);
	}

	public static bool IsEnableBgSound()
	{
		// The default of 1 means the option is on until turned off, and only an exact 1 reads as
		// true; the other toggles below follow the same rule.
		int i = PlayerPrefs.GetInt("BgSound", 1);
		return i == 1 ? true : false;
	}

	public static void SetEnableEffectSound(bool Is)
	{
		PlayerPrefs.SetInt("EffectSound", Is ? 1 : 0);
	}

	public static bool IsEnableEffectSound()
	{
		int i = PlayerPrefs.GetInt("EffectSound", 1);
		return i == 1 ? true : false;
	}

	public static void SetEnableGranulationAlarm(bool Is)
	{
		PlayerPrefs.SetInt("GranulationAlarm", Is ? 1 : 0);
	}

	public static bool IsEnableGranulationAlarm()
	{
		int i = PlayerPrefs.GetInt("GranulationAlarm", 1);
		return i == 1 ? true : false;
	}

	public static void SetEnablePropAlarm(bool Is)
	{
		PlayerPrefs.SetInt("PropAlarm", Is ? 1 : 0);
	}

	public static bool IsEnablePropAlarm()
	{
		int i = PlayerPrefs.GetInt("PropAlarm", 1);
		return i == 1 ? true : false;
	}

	public static void SetEnableHappyAlarm(bool Is)
	{
		PlayerPrefs.SetInt("HappyAlarm", Is ? 1 : 0);
	}

	public static bool IsEnableHappyAlarm()
	{
		int i = PlayerPrefs.GetInt("HappyAlarm", 1);
		return i == 1 ? true : false;
	}

	public static void SetEnableGCM(bool Is)
	{
		PlayerPrefs.SetInt("EnableGCM", Is ? 1 : 0);
	}

	public static bool IsEnableGCM()
	{
		int i = PlayerPrefs.GetInt("EnableGCM", 1);
		return i == 1 ? true : false;
	}

	public static void SetNoticeHideStartDate(int iIndex, DateTime pDate)
	{
		// Each field gets its own key with the index appended, e.g. index 3 gives
		// "NoticeStartDate_Year3".
		PlayerPrefs.SetInt("NoticeStartDate_Year" + iIndex, pDate.Year);
		PlayerPrefs.SetInt("NoticeStartDate_Month" + iIndex, pDate.Month);
		PlayerPrefs.SetInt("NoticeStartDate_Day" + iIndex, pDate.Day);
		PlayerPrefs.SetInt("NoticeStartDate_Hour" + iIndex, pDate.Hour);
		PlayerPrefs.SetInt("NoticeStartDate_Minute" + iIndex, pDate.Minute);
		PlayerPrefs.SetInt("NoticeStartDate_Sec" + iIndex, pDate.Second);
	}

	public static DateTime GetNoticeHideStartDate(int iIndex)
	{
		//본섭 수정. 에러 방지를 위해.
		int iYear = PlayerPrefs.GetInt("NoticeStartDate_Year" + iIndex, 2015);
		int iMonth = PlayerPrefs.GetInt("NoticeStartDate_Month" + iIndex, 1);
		int iDay = PlayerPrefs.GetInt("NoticeStartDate_Day" + iIndex, 1);
		int iHour = PlayerPrefs.GetInt("NoticeStartDate_Hour" + iIndex, 0);
		int iMinute = PlayerPrefs.GetInt("NoticeStartDate_Minute" + iIndex, 0);
		int iSecond = PlayerPrefs.GetInt("NoticeStartDate_Sec" + iIndex, 0);
		// Each key falls back on its own, so a partly stored date mixes saved and default parts;
		// the defaults form a valid date, so an unset index does not make the constructor throw.
		DateTime date = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
		return date;
	}

	public static void SetPhotoPath(string pPath)
	{
		PlayerPrefs.SetString("PhotoPath", pPath);
	}

	public static string GetPhotoPath()
	{
		return PlayerPrefs.GetString("PhotoPath", string.Empty);
	}

	public static void SetWatchedPrologue(bool Is)
	{
		int iIs = Is ? 1 : 0;
		PlayerPrefs.SetInt("WatchedPrologue", iIs);
	}

	public static bool IsWatchedPrologue()
	{
		int i = PlayerPrefs.GetInt("WatchedPrologue", 0);
		// Any nonzero value counts as true, unlike the toggles above, which need exactly 1.
		return i == 0 ? false : true;
	}

	public static void SetPlayedToy(int iItemCode, bool IsPlayed = true)
	{
		// The key is "ToyCode_" plus the item code; passing false writes 0 rather than deleting
		// the key.
		if (IsPlayed)
		{
			PlayerPrefs.SetInt("ToyCode_" + iItemCode, 1);
		}
		else
		{
			PlayerPrefs.SetInt("ToyCode_" + iItemCode, 0);
		}
	}

	public static bool IsPlayedToy(int iItemCode)
	{
		int i = PlayerPrefs.GetInt("ToyCode_" + iItemCode, 0);
		return i == 0 ? false : true;
	}

	public static void ClearPauseDate()
	{
		// With these keys removed, GetPauseDate falls back to the current time.
		PlayerPrefs.DeleteKey("PauseStartDate_Year");
		PlayerPrefs.DeleteKey("PauseStartDate_Month");
		PlayerPrefs.DeleteKey("PauseStartDate_Day");
		PlayerPrefs.DeleteKey("PauseStartDate_Hour");
		PlayerPrefs.DeleteKey("PauseStartDate_Minute");
		PlayerPrefs.DeleteKey("PauseStartDate_Sec");	
	}

	public static void SetPauseDate(DateTime pDate)
	{
		PlayerPrefs.SetInt("PauseStartDate_Year", pDate.Year);
		PlayerPrefs.SetInt("PauseStartDate_Month", pDate.Month);
		PlayerPrefs.SetInt("PauseStartDate_Day", pDate.Day);
		PlayerPrefs.SetInt("PauseStartDate_Hour", pDate.Hour);
		PlayerPrefs.SetInt("PauseStartDate_Minute", pDate.Minute);
		PlayerPrefs.SetInt("PauseStartDate_Sec", pDate.Second);
	}

	public static DateTime GetPauseDate()
	{
		// Now is read once, so all fallback parts come from the same moment; with no stored pause,
		// the result is the current local time cut to whole seconds.
		DateTime tempDate = DateTime.Now;
		int iYear = PlayerPrefs.GetInt("PauseStartDate_Year", tempDate.Year);
		int iMonth = PlayerPrefs.GetInt("PauseStartDate_Month", tempDate.Month);
		int iDay = PlayerPrefs.GetInt("PauseStartDate_Day", tempDate.Day);
		int iHour = PlayerPrefs.GetInt("PauseStartDate_Hour", tempDate.Hour);
		int iMinute = PlayerPrefs.GetInt("PauseStartDate_Minute", tempDate.Minute);
		int iSecond = PlayerPrefs.GetInt("PauseStartDate_Sec", tempDate.Second);
		// The rebuilt value has DateTimeKind.Unspecified.
		DateTime date = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
		return date;
	}
}
