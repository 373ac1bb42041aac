/*
 * Runs named groups of DelaySeq steps. Steps within a group run in order, while all groups advance
 * side by side. Add creates a group's list on first use and stores it in both the dictionary, for
 * lookup by id, and the list, for iteration in creation order. Update advances only the first step
 * of each group and removes it once finished. Empty groups stay registered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DelaySequence
{
	private Dictionary<int, LinkedList<DelaySeq>> m_tQueue = new Dictionary<int, LinkedList<DelaySeq>>();
	/// <summary>
	/// Holds the same list objects as the dictionary values; entries are never removed.
	/// </summary>
	private List<LinkedList<DelaySeq>> m_tList = new List<LinkedList<DelaySeq>>();
	
	
	public DelaySequence()
	{}
	public void Add( int iGroup,float fLeaveCallAfterSec, DelaySeq.Callback pEnterCallback, 
	                DelaySeq.Callback_Do pDoCallback = null, DelaySeq.Callback pLeaveCallback = null)
	{
		LinkedList<DelaySeq> list = null;
		if(m_tQueue.ContainsKey(iGroup))
		{
			list = (LinkedList<DelaySeq>)m_tQueue[iGroup];
		}
		else
		{
			list = new LinkedList<DelaySeq>();
			m_tQueue.Add(iGroup, list);
			m_tList.Add(list);
		}
		
		DelaySeq seq = new DelaySeq(fLeaveCallAfterSec, pEnterCallback,pDoCallback,pLeaveCallback);
		list.AddLast(seq);
	}
	
	public void RemoveTail(int iGroup)
	{
		if(false == m_tQueue.ContainsKey(iGroup))
		{
			return;
		}
		LinkedList<DelaySeq> list = (LinkedList<DelaySeq>)m_tQueue[iGroup];
		
		if(list.Count > 0)
		{
			// Drops the most recently added step; when the group holds one step, that is the head
			// being updated.
			list.RemoveLast();
		}
	}
	
	
	public void Update(float dt)
	{
		if(m_tList.Count <= 0)
		{
			return;
		}		
		for(int i = 0 ; i < m_tList.Count; i++)
		{
			LinkedList<DelaySeq> list = (LinkedList<DelaySeq>)m_tList[i];
			if(list.Count <= 0)
			{
				continue;
			}
			
			LinkedListNode<DelaySeq> node = list.First;
			
			// One step per group per call; the next step starts on a later Update after the
			// finished one is removed.
			node.Value.Update(dt);
			if(node.Value.IsFinished())
			{
				list.RemoveFirst();
			}
		}
	}
}
