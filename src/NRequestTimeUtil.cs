//----------------------------------------------------------------------
// <summary>
// サーバー時間ユーティリティ.
// </summary>
//----------------------------------------------------------------------

using System;
using System.Globalization;

/// <summary>
/// Keeps the server clock as an offset from the device clock, taken from every reply header.
/// Unix times handed around here are milliseconds; the header time is whole seconds.
/// </summary>
public static class NRequestTimeUtil
{
	private static readonly DateTime	UNIX_EPOCH	= new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

	// サーバー時間 - 端末時間 (ミリ秒)
	private static long		mst_offset_msec	= 0;

	/// <summary>
	/// i_ServerTime is the header's Unix time in seconds; 0 (no time, e.g. a failed request)
	/// keeps the last offset.
	/// </summary>
	public static void setServerTime( long i_ServerTime )
	{
		if( i_ServerTime <= 0 )
		{
			return;
		}
		mst_offset_msec	= i_ServerTime * 1000 - _deviceNowUnixMsec();
	}

	private static long _deviceNowUnixMsec()
	{
		return (long)( DateTime.UtcNow - UNIX_EPOCH ).TotalMilliseconds;
	}

	// サーバー現在時間(Unix ミリ秒)
	private static long _serverNowUnixMsec()
	{
		return _deviceNowUnixMsec() + mst_offset_msec;
	}

	/// <summary>
	/// The server's now, in local time.
	/// </summary>
	public static DateTime getNowTimeDateTime()
	{
		return UNIX_EPOCH.AddMilliseconds( _serverNowUnixMsec() ).ToLocalTime();
	}

	/// <summary>
	/// The device's own clock (DateTime.Now), not corrected by the server time.
	/// </summary>
	public static DateTime getLocalNowTimeFromDateTime()
	{
		return DateTime.Now;
	}

	/// <summary>
	/// Server date text ("yyyy-MM-dd HH:mm:ss"), read as local time; null or unreadable text gives
	/// DateTime.MinValue.
	/// </summary>
	public static DateTime getDateTimeFromString( string i_Date )
	{
		DateTime	l_date;
		if( string.IsNullOrEmpty( i_Date ) ||
		    DateTime.TryParse( i_Date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out l_date ) == false )
		{
			return DateTime.MinValue;
		}
		return l_date;
	}

	/// <summary>
	/// Unix time in milliseconds, cut to whole seconds.
	/// </summary>
	public static long convertUnixTimeFromDate( DateTime i_Date )
	{
		return ( convertUnixTimeMinutesFromDate( i_Date ) / 1000 ) * 1000;
	}

	/// <summary>
	/// Unix time in milliseconds (ミリ秒刻み).
	/// </summary>
	public static long convertUnixTimeMinutesFromDate( DateTime i_Date )
	{
		DateTime	l_utc	= ( i_Date.Kind == DateTimeKind.Utc ) ? i_Date : i_Date.ToUniversalTime();
		return (long)( l_utc - UNIX_EPOCH ).TotalMilliseconds;
	}

	/// <summary>
	/// From the server's now to i_UnixTime (milliseconds); negative once that time has passed.
	/// </summary>
	public static TimeSpan getTimeSpanFromNow( long i_UnixTime )
	{
		return TimeSpan.FromMilliseconds( i_UnixTime - _serverNowUnixMsec() );
	}
}
