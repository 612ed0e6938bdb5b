using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Push and local notifications. The game's side: the ids, the scheduling by delay and the
/// cancelling. What would go to the device's notification service is kept here as state
/// (the pending list and the device token); no device is reached.
/// </summary>
public static class NotificationManager
{
	/// <summary>
	/// Local notification ids; the same numbers index NoticeData.notificationFlgs.
	/// </summary>
	public enum PUSH_MODE
	{
		DEVELOP		= 1,	// 開発終了
		DISMANTLE	= 2,	// 分解終了
	}

	/// <summary>
	/// One pending local notification.
	/// </summary>
	public class LocalNotification
	{
		public int		id;
		public string	message;
		public System.DateTime	fireDate;
	}

	private static bool		mst_bRemoteInit	= false;
	// The device would hand the token over after registering; nothing does here, so it stays null.
	private static string	mst_deviceToken	= null;
	private static Dictionary<int, LocalNotification>	mst_local	= new Dictionary<int, LocalNotification>();

	public static void InitRemoteNotification()
	{
		mst_bRemoteInit	= true;
	}

	/// <summary>
	/// Null until the device has given a token (never, without a device).
	/// </summary>
	public static string GetDeviceToken()
	{
		return mst_bRemoteInit ? mst_deviceToken : null;
	}

	/// <summary>
	/// Schedules i_message i_delaySec seconds from now under i_id, replacing one with the same id.
	/// </summary>
	public static void SetLocalNotification( int i_delaySec, string i_message, int i_id )
	{
		if( i_delaySec <= 0 )
		{
			return;
		}
		LocalNotification l_n	= new LocalNotification();
		l_n.id			= i_id;
		l_n.message		= i_message;
		l_n.fireDate	= System.DateTime.Now.AddSeconds( i_delaySec );
		mst_local[i_id]	= l_n;
	}

	public static void CancellNotificationWithID( int i_id )
	{
		mst_local.Remove( i_id );
	}
}
