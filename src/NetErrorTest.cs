//----------------------------------------------------------------------
// <summary>
// 通信エラーテスト用のURLフィルタ.
// </summary>
//----------------------------------------------------------------------

/// <summary>
/// Every request URL passes through here so a debug build can break it on purpose; nothing in
/// this build arms that, so the URL goes out as it came.
/// </summary>
public static class NetErrorTest
{
	public static string URL( string i_Url )
	{
		return i_Url;
	}
}
