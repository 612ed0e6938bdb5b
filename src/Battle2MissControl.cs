/*
 * Shows miss markers over units from a pool of 20 effects run by a shared CmnControl. ITEM_SHOW
 * picks a random drift, places the marker through ITEM_UPDATE, shows it and starts a coroutine
 * that frees the item after a fixed two seconds, while ITEM_UPDATE runs each frame to keep the
 * marker on its unit. Callers use START_MISSPLAY, then DISPLAY_MISS for each miss, then IS_DONE or
 * END_MISSPLAY, as with the other 2D effect controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミス表示制御
/// </summary>
public class Battle2MissControl : MonoBehaviour
{
	////////////////////////////////
	/// 各アイテムのコントローラ

	public Battle2Effect2D.CmnControl m_cmnCtl;

	////////////////////////////////
	/// 共通
	private Battle2CameraManager m_camMan {
		get {
			return Battle2Coordinator.V.m_camMan;
		}
	}
	private Battle2CameraPlay2 m_camPlay {
		get {
			return Battle2Coordinator.V.m_camPlay;
		}
	}

	private void Start()
	{
		m_cmnCtl = new Battle2Effect2D.CmnControl(
			Battle2Effect2D.ITEMTYPE.MISS, 20 );
		m_cmnCtl.INIT(
			ITEM_CREATE,
			ITEM_SHOW,
			ITEM_HIDE,
			ITEM_UPDATE,
			ITEM_IS_DONE );
	}

	private void Update()
	{
		m_cmnCtl.UPDATE();
	}

	private object ITEM_CREATE()
	{
		// エフェクトを1個作る
		Battle2.EffectMiss effect =
			Battle2.EffectMiss.Create( this.transform );

		// レイヤを設定
		HierarchyUtility.TraverseSetLayerMask( 
			effect.m_gobj.transform,
			LayerMask.NameToLayer( "BATTLE_UIOVERLAYEFFECT" ) );

		return effect;
	}

	/// <summary>
	/// 表示
	/// </summary>
	private void ITEM_SHOW( Battle2Effect2D.ITEM item )
	{
		Battle2.EffectMiss effect = 
			(Battle2.EffectMiss)item.effect;

		// プレイヤー＆敵の場合
		if ( item.unit_info.bPlayerOrEnemy )
		{
			// Integer Random.Range excludes its upper bound, so bPlayerOrEnemy units get a drift
			// of -30 to 29 horizontally and -10 to 9 vertically.
			effect.m_dx = Random.Range(-30,30);
			effect.m_dy = Random.Range(-10,10);
		}
		// 通常表示
		else
		{
			// Other units get a wider vertical drift of -30 to 29.
			effect.m_dx = Random.Range(-30,30);
			effect.m_dy = Random.Range(-30,30);
		}

		// 位置設定を表示時に行う
		ITEM_UPDATE( item );

		// 表示
		effect.ShowUp();

		// 消去チェック
		StartCoroutine( _item_show(
			item, effect ) );
	}
	
	/// <summary>
	/// まぎれ表示チェック
	/// </summary>
	private IEnumerator _item_show(
		Battle2Effect2D.ITEM item,
		Battle2.EffectMiss effect )
	{
		// ある程度の時間待つ
		yield return new WaitForSeconds( 2.0f );

		// まぎれ終了
		ITEM_HIDE( item );
	}

	/// <summary>
	/// 非表示（まぎれを削除）
	/// </summary>
	private void ITEM_HIDE( Battle2Effect2D.ITEM item )
	{
		// 非表示にする
		Battle2.EffectMiss effect = (Battle2.EffectMiss)item.effect;
		effect.Hide();

		item.Reset();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void ITEM_UPDATE( Battle2Effect2D.ITEM item )
	{
		Battle2.EffectMiss effect = (Battle2.EffectMiss)item.effect;

		Vector2 diff = Vector2.zero;
		// Offsets come from the settings; a null array or a spew_index past its end gives no
		// offset, so the third rapid miss on a unit with a two-entry array shows with no offset.
		Battle2Effect2dSetting setting = Battle2Util.Get_Effect2dSetting();

		// 同じ効果が重なると、少しずつずらして表示する
		// プレイヤー＆敵の場合
		if ( Battle2Util.GetUnitData( item.unit_index ).bPlayerOrEnemy )
		{
			if ( setting.m_multiplePlayerMiss_diff != null )
			{
				diff = (item.spew_index >= setting.m_multiplePlayerMiss_diff.Length) ?
					Vector2.zero : setting.m_multiplePlayerMiss_diff[item.spew_index];
			}
		}
		else
		{
			if ( setting.m_multipleMonsterMiss_diff != null )
			{
				diff = (item.spew_index >= setting.m_multipleMonsterMiss_diff.Length) ?
					Vector2.zero : setting.m_multipleMonsterMiss_diff[item.spew_index];
			}
		}

		// Applied every frame while the item is valid, so the marker follows its unit's current
		// screen position plus the fixed offset.
		effect.m_x = item.cur_pos.x + diff.x;
		effect.m_y = item.cur_pos.y + diff.y;
	}

	/// <summary>
	/// 終了チェック
	/// </summary>
	private bool ITEM_IS_DONE( Battle2Effect2D.ITEM item )
	{
		// A valid item always reports not done, so IS_DONE waits until every marker has been freed
		// by its coroutine.
		return !item.valid;
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	public void START_MISSPLAY()
	{
		m_cmnCtl.START();
	}

	/// <summary>
	/// 演出終了
	/// </summary>
	public void END_MISSPLAY()
	{
		// まだ残ってたら、終了
		m_cmnCtl.END();
	}

	/// <summary>
	/// 演出追加
	/// </summary>
	public void DISPLAY_MISS( int unit_index )
	{
		m_cmnCtl.DISPLAY( unit_index );
	}

	/// <summary>
	/// 終了チェック
	/// </summary>
	public bool IS_DONE()
	{
		return m_cmnCtl.IS_DONE();
	}
}
