/*
 * Runs a helper search using filter, sort, order, level range, target, offset and limit values,
 * blocking input and showing loading while it waits. Request keeps every parameter in public
 * read-only properties, so a callback can read back what was searched, and then starts
 * _requestComrade. The response is kept in m_ResSearchHelper.
 */
using UnityEngine;
using UniLinq;
using System;

public class MLReqCompSearchHelper : MLReqCompBase
{
	public NReq_salon_search_helper.ResponseData m_ResSearchHelper {get;private set;}
	
	private Action<MLReqCompSearchHelper> m_CallBack;
	
	private string m_UserId = string.Empty;

	private NReq_salon_search_helper m_ReqSearchHelper;
	
	public int m_filter_type 	{get;private set;}
	public int m_sort_type 		{get;private set;}
	public int m_order_type 	{get;private set;}
	public int m_min_level 		{get;private set;}
	public int m_max_level 		{get;private set;}
	public int m_target_type 	{get;private set;}
	public int m_offset			{get;private set;}
	public int m_limit 			{get;private set;}
	
	public void Request(int i_filter_type, int i_sort_type, int i_order_type,
	                    int i_min_level,   int i_max_level, int i_target_type,
	                    int i_offset,      int i_limit,
	                    Action<MLReqCompSearchHelper> i_CallBack = null)
	{
		// This Start is paired with the End that runs once the response arrives.
		InteractionBlocker.Start();
		MLLoading.Show();
		m_filter_type = i_filter_type;
		m_sort_type   = i_sort_type;
		m_order_type  = i_order_type;
		m_min_level   = i_min_level;
		m_max_level   = i_max_level;
		m_target_type = i_target_type;
		m_offset      = i_offset;
		m_limit       = i_limit;
		m_CallBack    = i_CallBack;
		m_StateMachine.Goto(_requestComrade);
	}
	
	private void _requestComrade (bool i_bFirst)
	{
		if(i_bFirst)
		{
			m_ReqSearchHelper = new NReq_salon_search_helper();
			m_ReqSearchHelper.start(m_filter_type, m_sort_type, m_order_type, m_min_level, m_max_level, m_target_type, m_offset, m_limit, null);
		}
		else if (m_ReqSearchHelper.isDone())
		{
			// Input is unblocked and loading hidden before the error check, so a failed response
			// still frees input and hides the loading indicator.
			InteractionBlocker.End();
			MLLoading.Hide();
			m_ResSearchHelper = m_ReqSearchHelper.getResponseData();
			if(!ErrorCheck.ResponceErrorCheck(m_ResSearchHelper.header))
			{
				if(null != m_CallBack)
				{
					m_CallBack(this);
					m_bIsDone = true;
					m_CallBack = null;
				}
			}
			m_StateMachine.Goto(_wait);
		}
	}
}
