/*
 * Sends a friend-delete request for one friend id and reports the result through callbacks and the
 * base class's done and error flags. Request stores the inputs and switches the state machine to
 * _requestComrade. The base Update then polls that state each frame until the response arrives,
 * and the component goes back to _wait.
 */
using UnityEngine;
using UniLinq;
using System;

public class MLReqCompDeleteFriend : MLReqCompBase
{
	private Action<MLReqCompDeleteFriend> m_CallBack;
	private Action<MLReqCompDeleteFriend> m_ErrorCB;
	
	private long m_UserFriendId;
	
	private NReq_friend_delete_friend m_ReqDeleteFriend;
	
	private NReq_friend_delete_friend.ResponseData m_ResDeleteFriend;

	public void Request(long i_UserFriendId, Action<MLReqCompDeleteFriend> i_CallBack = null, Action<MLReqCompDeleteFriend> i_ErrorCB = null)
	{
		m_UserFriendId = i_UserFriendId;
		m_CallBack = i_CallBack;
		m_ErrorCB = i_ErrorCB;
		m_StateMachine.Goto(_requestComrade);
	}
	
	private void _requestComrade (bool i_bFirst)
	{
		if(i_bFirst)
		{
			m_ReqDeleteFriend = new NReq_friend_delete_friend();
			m_ReqDeleteFriend.start(m_UserFriendId, null);
		}
		else if (m_ReqDeleteFriend.isDone())
		{
			m_ResDeleteFriend = m_ReqDeleteFriend.getResponseData();
			// On success the local friend list is replaced with the list the server returns before
			// the callback runs, so the callback already sees the new list.
			if(!ErrorCheck.ResponceErrorCheck(m_ResDeleteFriend.header))
			{
				Global.param.user.SetUserFriendList(m_ResDeleteFriend.user_friend);
				if(null != m_CallBack)
				{
					m_CallBack(this);
				}
				m_bIsDone = true;
			}
			else
			{
				if(null != m_ErrorCB)
				{
					m_ErrorCB(this);
				}
				m_bError = true;
				m_bIsDone = true;
			}
			_clearCallBack();
			m_StateMachine.Goto(_wait);
		}
	}
	
	private void _clearCallBack()
	{
		m_CallBack = null;
		m_ErrorCB = null;
	}
}
