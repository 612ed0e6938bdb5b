/*
 * Finds the first visited transform under the given object whose lowercase name contains "_floor",
 * then adds a MeshCollider to each transform the second traversal visits from it.
 */
using UnityEngine;
using System.Linq;
using STAGE_ID = SysDef.STAGE_ID;

/// <summary>
/// ステージ読み込み時の処理
/// </summary>
public static class Dungeon_StageSetup
{
	public static void Setup( UnityEngine.GameObject go )
	{
		// フロア(モデル)探索
		Transform m_floor = null;
		HierarchyUtility.TraverseGameObject( go.transform,
			( t ) =>
			{
				// The null check keeps the first match, so later matches are ignored.
				if ( m_floor == null )
				{
					if ( t.name.ToLower().Contains( "_floor" ) )	// "_floor" を含むモデルが大抵の場合地形モデルとして使用されている
					{
						m_floor = t;
					}
				}
			}
		);

		// 地形モデルにコライダ追加
		HierarchyUtility.TraverseGameObject( m_floor,
			( t ) =>
			{
				t.gameObject.AddComponent<MeshCollider>();
			}
				);
	}

}
