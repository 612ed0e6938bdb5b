/*
 * Stores a shared avatar object and asset bundle manager, and classifies the avatar by a
 * two-letter code. Start only records its arguments. IsWorking reports m_running, which nothing
 * shown here sets.
 */
using System;
using UnityEngine;

/// <summary>
/// ダンジョン
/// アバター用アニメのセットアップ
/// </summary>
public static class Dungeon_AvaterAnimationSetup
{
	private static GameObject m_avaterObj = null;
	private static AssetBundleManager2 m_abm = null;
	private static bool m_running = false;
	/// <summary>
	/// Checks the avatar's own name first, then objects found under its transform by
	/// HierarchyUtility.FindGameObjectContains with an underscore-prefixed code. It returns the
	/// first match in the order DG, AM, AL, AG, AJ, AB, or null when none match or no avatar is
	/// set. A name holding two codes resolves to the earlier one in that order.
	/// </summary>
	private static string m_avaterID
	{
		get
		{
			if( m_avaterObj == null )
			{
				return null;
			}

			if( m_avaterObj.name.Contains("DG") )
			{
				return "DG";
			}
			if( m_avaterObj.name.Contains("AM") )
			{
				return "AM";
			}
			if( m_avaterObj.name.Contains("AL") )
			{
				return "AL";
			}
			if( m_avaterObj.name.Contains("AG") )
			{
				return "AG";
			}
			if( m_avaterObj.name.Contains("AJ") )
			{
				return "AJ";
			}
			if( m_avaterObj.name.Contains("AB") )
			{
				return "AB";
			}


			GameObject boneObj;
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_DG" );
			if( boneObj != null ){
				return "DG";
			}
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_AM" );
			if( boneObj != null ){
				return "AM";
			}
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_AL" );
			if( boneObj != null ){
				return "AL";
			}
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_AG" );
			if( boneObj != null ){
				return "AG";
			}
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_AJ" );
			if( boneObj != null ){
				return "AJ";
			}
			boneObj = HierarchyUtility.FindGameObjectContains( m_avaterObj.transform, "_AB" );
			if( boneObj != null ){
				return "AB";
			}

			return null;
		}
	}

	public static void Start(MonoBehaviour mono, GameObject avaterObj, AssetBundleManager2 abm)
	{
		m_avaterObj = avaterObj;
		m_abm = abm;
	}

	public static bool IsWorking()
	{
		return m_running;
	}
}
