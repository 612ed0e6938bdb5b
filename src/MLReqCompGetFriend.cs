/*
 * Fetches the player's friend list and shows the loading indicator while it waits. Request starts
 * _requestComrade, which the base Update polls. On a good response the global friend list is
 * replaced and the success callback runs; otherwise the error callback runs. In both cases the
 * component is marked done, the callbacks are cleared and loading is hidden.
 */
using UnityEngine;
using UniLinq;
using System;

public class MLReqCompGetFriend : MLReqCompBase
{
	private Action<MLReqCompGetFriend> m_CallBack;
	private Action<MLReqCompGetFriend> m_ErrorCB;
	
	/// <summary>
	/// The last response; it is null until the first request completes.
	/// </summary>
	public NReq_friend_get_friend.ResponseData Response{
		get{
			return m_ResGetFriend;
		}
	}
	
	private NReq_friend_get_friend m_ReqGetFriend;
	
	private NReq_friend_get_friend.ResponseData m_ResGetFriend;
	
	public UIModalManager m_ModalManger;
	void Awake()
	{
		if(null == m_ModalManger)
		{
			m_ModalManger = GameObject.FindObjectOfType<UIModalManager>();
		}
	}

	public void Request(Action<MLReqCompGetFriend> i_CallBack = null, Action<MLReqCompGetFriend> i_ErrorCB = null)
	{
		MLLoading.Show();
		m_CallBack = i_CallBack;
		m_ErrorCB = i_ErrorCB;
		m_StateMachine.Goto(_requestComrade);
	}
	
	private void _requestComrade (bool i_bFirst)
	{
		if(i_bFirst)
		{
			m_ReqGetFriend = new NReq_friend_get_friend();
			m_ReqGetFriend.start(null);
		}
		else if (m_ReqGetFriend.isDone())
		{
			m_ResGetFriend = m_ReqGetFriend.getResponseData();
			if(!ErrorCheck.ResponceErrorCheck(m_ResGetFriend.header))
			{
				Global.param.user.SetUserFriendList(m_ResGetFriend.user_friend);
				if(null != m_CallBack)
				{
					m_CallBack(this);
				}
			}
			else
			{
				if(null != m_ErrorCB)
				{
					m_ErrorCB(this);
				}
			}
			m_bIsDone = true;
			_clearCallBack();
			MLLoading.Hide();
			m_StateMachine.Goto(_wait);
		}
	}
	
	private void _clearCallBack()
	{
		m_CallBack = null;
		m_ErrorCB = null;
	}
}
