/*
 * Persists per-quest timers and counters in PlayerPrefs. A timer is stored as a string of whole
 * seconds under "quest_" plus the key, and a counter as an int under "quest_i" plus the key;
 * RemoveKey deletes both. Keys can be a quest code alone, or the code plus one of the KEY_A or
 * KEY_B offsets. RemoveQuestKeys clears all of these for every quest in a table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestPreference
{
	public const int KEY_A_1 = 100000;
	public const int KEY_A_2 = 200000;
	public const int KEY_A_3 = 300000;
	public const int KEY_A_4 = 400000;
	public const int KEY_A_5 = 500000;
	public const int KEY_A_6 = 600000;
	public const int KEY_A_7 = 700000;
	public const int KEY_A_8 = 800000;
	public const int KEY_A_9 = 900000;
	public const int KEY_A_10 = 1000000;
	public const int KEY_A_11 = 1100000;

	public const int KEY_B_1 = 2100000;
	public const int KEY_B_2 = 2200000;
	public const int KEY_B_3 = 2300000;
	public const int KEY_B_4 = 2400000;
	public const int KEY_B_5 = 2500000;
	public const int KEY_B_6 = 2600000;
	public const int KEY_B_7 = 2700000;
	public const int KEY_B_8 = 2800000;
	public const int KEY_B_9 = 2900000;
	public const int KEY_B_10 = 3000000;
	public const int KEY_B_11 = 31000000;

	/// <summary>
	/// Empty until CreateStateQuestKey fills each list with the eleven offsets of its group, in
	/// declaration order.
	/// </summary>
	public static List<int> ms_tKeyA = new List<int>();
	public static List<int> ms_tKeyB = new List<int>();

	public static void CreateStateQuestKey()
	{
		// Clearing first means repeated calls rebuild each list at eleven entries instead of
		// appending duplicates.
		ms_tKeyA.Clear();
		ms_tKeyB.Clear();

		ms_tKeyA.Add( KEY_A_1 );
		ms_tKeyA.Add( KEY_A_2 );
		ms_tKeyA.Add( KEY_A_3 );
		ms_tKeyA.Add( KEY_A_4 );
		ms_tKeyA.Add( KEY_A_5 );
		ms_tKeyA.Add( KEY_A_6 );
		ms_tKeyA.Add( KEY_A_7 );
		ms_tKeyA.Add( KEY_A_8 );
		ms_tKeyA.Add( KEY_A_9 );
		ms_tKeyA.Add( KEY_A_10 );
		ms_tKeyA.Add( KEY_A_11 );

		ms_tKeyB.Add( KEY_B_1 );
		ms_tKeyB.Add( KEY_B_2 );
		ms_tKeyB.Add( KEY_B_3 );
		ms_tKeyB.Add( KEY_B_4 );
		ms_tKeyB.Add( KEY_B_5 );
		ms_tKeyB.Add( KEY_B_6 );
		ms_tKeyB.Add( KEY_B_7 );
		ms_tKeyB.Add( KEY_B_8 );
		ms_tKeyB.Add( KEY_B_9 );
		ms_tKeyB.Add( KEY_B_10 );
		ms_tKeyB.Add( KEY_B_11 );
	}
	
	public static void RemoveQuestKeys( QuestTable pTable )
	{
		Dictionary<int,QuestTable.Profile>.Enumerator iter = pTable.GetIterator();
		while( iter.MoveNext() == true )
		{
			int key = iter.Current.Key;

			// Removes the base key and all 22 offset keys. For example, code 5 also clears
			// quest_100005 through quest_1100005 and the B group, plus the matching quest_i
			// entries.
			RemoveKey( key );

			RemoveKey( key + KEY_A_1 );
			RemoveKey( key + KEY_A_2 );
			RemoveKey( key + KEY_A_3 );
			RemoveKey( key + KEY_A_4 );
			RemoveKey( key + KEY_A_5 );
			RemoveKey( key + KEY_A_6 );
			RemoveKey( key + KEY_A_7 );
			RemoveKey( key + KEY_A_8 );
			RemoveKey( key + KEY_A_9 );
			RemoveKey( key + KEY_A_10 );
			RemoveKey( key + KEY_A_11 );

			RemoveKey( key + KEY_B_1 );
			RemoveKey( key + KEY_B_2 );
			RemoveKey( key + KEY_B_3 );
			RemoveKey( key + KEY_B_4 );
			RemoveKey( key + KEY_B_5 );
			RemoveKey( key + KEY_B_6 );
			RemoveKey( key + KEY_B_7 );
			RemoveKey( key + KEY_B_8 );
			RemoveKey( key + KEY_B_9 );
			RemoveKey( key + KEY_B_10 );
			RemoveKey( key + KEY_B_11 );
		}
	}
	
	public static void RemoveKey( int iKey )
	{
		PlayerPrefs.DeleteKey( "quest_" + iKey );
		PlayerPrefs.DeleteKey( "quest_i" + iKey );
	}
	
	public static bool IsExistTimeKey( int iKey )
	{
		// A missing key reads as -1, so a missing key and any stored value of zero or less both
		// count as no timer.
		string timestr = PlayerPrefs.GetString( "quest_" + iKey, "-1" );
		
		long raw = long.Parse(timestr);
		if( raw <= 0 )
		{
			return false;
		}
		
		return true;
	}
	
	public static void SetStartTime( int iKey, int iDelaySec = 0 )
	{
		System.DateTime time = System.DateTime.Now;
		// DateTime ticks are 100 ns, so this is whole seconds on the local clock; a positive delay
		// stores a start time in the future.
		long raw = time.Ticks / 10000000; // seconds
		raw += iDelaySec;
		PlayerPrefs.SetString( "quest_" + iKey, raw.ToString() );
	}
	
	public static long GetFlowTime( int iKey )
	{
		System.DateTime time = System.DateTime.Now;
		long current = time.Ticks / 10000000; // seconds
		
		string timestr = PlayerPrefs.GetString( "quest_" + iKey, "0" );
		long raw = long.Parse(timestr);
		
		// A missing key reads as 0 and is treated as starting now, which gives 0. After
		// SetStartTime(k, 60) this returns about -60 until the delay passes.
		if( raw == 0 )
		{
			raw = current;
		}
		
		return current - raw;
	}
	
	public static void AddCount( int iKey, int iAddCount )
	{
		// Reads, adds and writes back, using 0 for a missing key: a stored 3 plus an iAddCount of
		// 2 stores 5.
		int count = PlayerPrefs.GetInt( "quest_i" + iKey, 0 );
		count += iAddCount;
		
		PlayerPrefs.SetInt( "quest_i" + iKey, count );
	}
	
	public static int GetCount( int iKey, int iDefault = 0 )
	{
		int count = PlayerPrefs.GetInt( "quest_i" + iKey, iDefault );
		return count;
	}
	
	public static void SetCount( int iKey, int iCount )
	{
		PlayerPrefs.SetInt( "quest_i" + iKey, iCount );
	}
}
