using UnityEngine;
using System;

/// <summary>
/// Sends the option screen's notification settings to the server (user/set_push) and calls back
/// when the reply is in; the component removes itself afterwards. The server keeps two push
/// flags: friend requests (the option's first switch) and events/news (its fourth). The other two
/// switches gate the local notifications only and stay on the device.
/// </summary>
public class InteractionServerNotification : MonoBehaviour
{
	public void SendNotificationSetting( int i_event_flg, int i_sugoroku_flg, int i_title_set_flg, int i_tips_release_flg, Action i_callback )
	{
		NReq_user_set_push l_req	= new NReq_user_set_push();
		l_req.start( i_event_flg, i_sugoroku_flg, Global.param.device_token, ( NReq_user_set_push.ResponseData res ) =>
		{
			if( i_callback != null )
			{
				i_callback();
			}
			Destroy( this );
		} );
	}
}
