/*
 * Shows critical-hit effects from a pool of 20 effects run by a shared CmnControl, which calls
 * back into this component to create, show, hide, update and check each item. Callers run
 * START_CRITICALPLAY first so unit positions are gathered, then DISPLAY_CRITICAL for each hit, and
 * poll IS_DONE until every shown item has been freed by its timer coroutine. ITEM_UPDATE does
 * nothing, so an effect stays where ITEM_SHOW placed it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クリティカル表示制御
/// </summary>
public class Battle2CriticalControl : MonoBehaviour
{
	////////////////////////////////
	/// 各アイテムのコントローラ

	public Battle2Effect2D.CmnControl m_cmnCtl;
	public Battle2DamageControl m_damageNumCtl;
	/// <summary>
	/// Background lines shared by the whole pool; only the item at pool index 0 shows and hides
	/// them.
	/// </summary>
	private Battle2.EffectCriticalLine m_backLines;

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
		// With 20 slots, a 21st DISPLAY_CRITICAL while all 20 are shown is dropped until one slot
		// is freed.
		m_cmnCtl = new Battle2Effect2D.CmnControl( Battle2Effect2D.ITEMTYPE.CRITICAL, 20 );
		m_cmnCtl.INIT(
			ITEM_CREATE,
			ITEM_SHOW,
			ITEM_HIDE,
			ITEM_UPDATE,
			ITEM_IS_DONE );

		m_backLines =
			Battle2.EffectCriticalLine.Create( this.transform );
	}

	private void Update()
	{
		m_cmnCtl.UPDATE();
	}

	private object ITEM_CREATE()
	{
		// エフェクトを1個作る
		Battle2.EffectCritical effect =
			Battle2.EffectCritical.Create( this.transform );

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
		Battle2.EffectCritical effect = 
			(Battle2.EffectCritical)item.effect;

		// プレイヤー＆敵の場合
		if ( item.unit_info.bPlayerOrEnemy )
		{
			// Units whose bPlayerOrEnemy is true sit at the position ITEM.Update computed just
			// before this call, with no drift.
			effect.m_x = item.cur_pos.x;
			effect.m_y = item.cur_pos.y;
			effect.m_dx = 0;
			effect.m_dy = 0;
		}
		// 背景ライン表示
		else if ( item.index == 0 )
		{
			// DISPLAY takes the first free slot, so this branch runs whenever slot 0 is free and
			// the unit is not bPlayerOrEnemy; the effect is then pinned at x 0 on the camera
			// setting's critical height instead of over the unit.
			m_backLines.m_y = Battle2Util.Get_CameraScenarioSetting().critical_height;
			m_backLines.ShowUp();

			effect.m_x = 0;
			effect.m_y = Battle2Util.Get_CameraScenarioSetting().critical_height;
		}
		// 通常表示
		else
		{
			effect.m_x = item.cur_pos.x;
			effect.m_y = item.cur_pos.y;
			// Other items drift by a random offset of up to 20 horizontally and 10 vertically in
			// either direction.
			effect.m_dx = Random.Range( 20f, -20f );
			effect.m_dy = Random.Range( 10f, -10f );
		}

		// 表示
		effect.ShowUp();

		// 消去チェック
		StartCoroutine( _item_show(
			item, effect ) );
	}
	
	/// <summary>
	/// 消去チェック
	/// </summary>
	private IEnumerator _item_show(
		Battle2Effect2D.ITEM item,
		Battle2.EffectCritical effect )
	{
		// ある程度の時間待つ
		yield return new WaitForSeconds( 2.0f );
		// 表示アニメーション中なら1フレーム待つ
		if ( effect.IsActive() )
		{
			// Only one extra frame is waited, so the item is hidden about two seconds after
			// showing even if the effect is still active then.
			yield return null;
		}

		// まぎれ終了
		ITEM_HIDE( item );
	}

	/// <summary>
	/// 非表示（まぎれを削除）
	/// </summary>
	private void ITEM_HIDE( Battle2Effect2D.ITEM item )
	{
		// 非表示にする
		Battle2.EffectCritical effect = (Battle2.EffectCritical)item.effect;
		effect.Hide();

		item.Reset();

		// 背景ライン非表示
		if ( item.index == 0 )
		{
			// The lines are hidden whenever slot 0 is hidden, whichever branch showed it.
			m_backLines.Hide();
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void ITEM_UPDATE( Battle2Effect2D.ITEM item )
	{
	}

	/// <summary>
	/// 終了チェック
	/// </summary>
	private bool ITEM_IS_DONE( Battle2Effect2D.ITEM item )
	{
		// A valid item always reports not done, so the controller's IS_DONE becomes true only once
		// no item is in use.
		return !item.valid;
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	public void START_CRITICALPLAY()
	{
		m_cmnCtl.START();
	}

	/// <summary>
	/// 演出終了
	/// </summary>
	public void END_CRITICALPLAY()
	{
		// まだ残ってたら、終了
		m_cmnCtl.END();
	}

	/// <summary>
	/// 演出追加
	/// </summary>
	public void DISPLAY_CRITICAL( int unit_index )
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
