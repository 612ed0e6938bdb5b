//----------------------------------------------------------------------
// <summary>
// タイトルへの強制リターン.
// </summary>
//----------------------------------------------------------------------

/// <summary>
/// Watches master_version / resource_version in the reply headers. The first numbers seen are
/// the baseline; a later header with other numbers asks for a return to the title on the next
/// scene change.
/// </summary>
public static class MLForceTitleReturn
{
	// 判定を有効にするか (シーン開始時に有効)
	public static bool				m_bEnable		= false;
	// 最後に受け取ったヘッダー
	public static NR_parts_header	m_save_header	= null;

	private static long?			mst_master_version		= null;
	private static long?			mst_resource_version	= null;
	private static bool				mst_bRequest			= false;

	/// <summary>
	/// Compares the saved header with the baseline; a header without the numbers changes nothing.
	/// </summary>
	public static void CheckMasterVersion()
	{
		if( m_save_header == null )
		{
			return;
		}

		long?	l_master	= m_save_header.master_version;
		long?	l_resource	= m_save_header.resource_version;

		if( l_master.HasValue )
		{
			if( mst_master_version.HasValue && mst_master_version.Value != l_master.Value )
			{
				mst_bRequest	= true;
			}
			mst_master_version	= l_master;
		}
		if( l_resource.HasValue )
		{
			if( mst_resource_version.HasValue && mst_resource_version.Value != l_resource.Value )
			{
				mst_bRequest	= true;
			}
			mst_resource_version	= l_resource;
		}
	}

	/// <summary>
	/// True once per version change, while enabled; the request flag is cleared when it answers true.
	/// </summary>
	public static bool CanGotoTitleAndClearFlags()
	{
		if( !m_bEnable || !mst_bRequest )
		{
			return false;
		}
		mst_bRequest	= false;
		m_bEnable		= false;
		return true;
	}

	/// <summary>
	/// Forgets the saved header and the baseline, so the title's fresh data becomes the new one.
	/// </summary>
	public static void ClearHeaderBuffer()
	{
		m_save_header			= null;
		mst_master_version		= null;
		mst_resource_version	= null;
		mst_bRequest			= false;
	}
}
