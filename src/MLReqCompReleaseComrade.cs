/*
 * Sends the same friend-delete request as the delete-friend component, for m_UserId, but leaves
 * the local friend list as it is. The caller learns the result only through the callbacks and the
 * done and error flags. Request switches the state machine to _requestComrade, which polls until
 * the response arrives and then goes back to _wait.
 */
using UnityEngine;
using UniLinq;
using System;

public class MLReqCompReleaseComrade : MLReqCompBase
{
	private Action<MLReqCompReleaseComrade> m_CallBack;
	private Action<MLReqCompReleaseComrade> m_ErrorCB;
	
	private long m_UserId;
	
	private NReq_friend_delete_friend m_ReqDeleteFriend;
	
	private NReq_friend_delete_friend.ResponseData m_ResDeleteFriend;

	public void Request(long i_UserId, Action<MLReqCompReleaseComrade> i_CallBack = null, Action<MLReqCompReleaseComrade> i_ErrorCB = null)
	{
		m_UserId = i_UserId;
		m_CallBack = i_CallBack;
		m_ErrorCB = i_ErrorCB;
		m_StateMachine.Goto(_requestComrade);
	}
	
	private void _requestComrade (bool i_bFirst)
	{
		if(i_bFirst)
		{
			m_ReqDeleteFriend = new NReq_friend_delete_friend();
			m_ReqDeleteFriend.start(m_UserId, null);
		}
		else if (m_ReqDeleteFriend.isDone())
		{
			m_ResDeleteFriend = m_ReqDeleteFriend.getResponseData();
			if(!ErrorCheck.ResponceErrorCheck(m_ResDeleteFriend.header))
			{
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
