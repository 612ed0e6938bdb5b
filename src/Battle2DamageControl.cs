/*
 * Shows damage numbers over units from a pool of 20 effects run by a shared CmnControl.
 * DISPLAY_DAMAGE passes the number through the controller to ITEM_SHOW, which sets it and starts a
 * coroutine that waits the display time, sends ERASE to the effect, waits the hide time and then
 * frees the item. Each frame ITEM_UPDATE re-places shown numbers and offsets hits that land on the
 * same unit in quick succession so they sit apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダメージ表示制御
/// </summary>
public class Battle2DamageControl : MonoBehaviour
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
	/// <summary>
	/// One deadline serves every running coroutine; each ITEM_SHOW moves it, so a later number also
	/// extends the wait of earlier numbers still polling it.
	/// </summary>
	private float m_timeLimit;

	private void Start()
	{
		m_cmnCtl = new Battle2Effect2D.CmnControl(
			Battle2Effect2D.ITEMTYPE.DAMAGE_NUM, 20 );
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
		Battle2.EffectDamageNum effect =
			Battle2.EffectDamageNum.Create( this.transform );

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
		Battle2.EffectDamageNum effect = 
			(Battle2.EffectDamageNum)item.effect;

		// ダメージの数値を表している
		effect.SetNum( item.cur_num );

		// 表示
		effect.ShowUp();


		// Example: with a display time of 1.5 and Time.time at 10, the number stays until 11.5.
		m_timeLimit = Time.time + Battle2Util.Get_Effect2dSetting().m_damageDisplayTime;
		StartCoroutine( _item_show(
			item, effect ) );
	}
	
	/// <summary>
	/// まぎれ表示チェック
	/// </summary>
	private IEnumerator _item_show(
		Battle2Effect2D.ITEM item,
		Battle2.EffectDamageNum effect )
	{
		// ある程度の時間待つ
		while ( m_timeLimit > Time.time )
		{
			// Polls every frame instead of a fixed wait, so a deadline moved by a later show is
			// followed.
			yield return null;
		}
		// 自分から消す
		effect.m_gobj.SendMessage( "ERASE" );

		// The hide time counts from when ERASE is sent by message name to the effect object; only
		// after it is the effect hidden and the slot freed.
		yield return new WaitForSeconds( Battle2Util.Get_Effect2dSetting().m_damageHideTime );
		ITEM_HIDE( item );
	}

	/// <summary>
	/// 非表示（まぎれを削除）
	/// </summary>
	private void ITEM_HIDE( Battle2Effect2D.ITEM item )
	{
		// 非表示にする
		Battle2.EffectDamageNum effect = (Battle2.EffectDamageNum)item.effect;
		effect.Hide();

		item.Reset();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void ITEM_UPDATE( Battle2Effect2D.ITEM item )
	{
		Battle2.EffectDamageNum effect = (Battle2.EffectDamageNum)item.effect;

		// 同じ効果が重なると、少しずつずらして表示する
		Vector2 diff = Vector2.zero;
		// プレイヤー＆敵の場合
		if ( Battle2Util.GetUnitData( item.unit_index ).bPlayerOrEnemy )
		{
			// spew_index counts rapid hits on the same unit: index 0 takes the first offset, and
			// an index past the array's end falls back to no offset, so a fourth rapid hit with a
			// three-entry array sits at the unit's own position.
			diff = (item.spew_index >= Battle2Util.Get_Effect2dSetting().m_multiplePlayerDamage_diff.Length) ?
				Vector2.zero : Battle2Util.Get_Effect2dSetting().m_multiplePlayerDamage_diff[item.spew_index];
		}
		else
		{
			diff = (item.spew_index >= Battle2Util.Get_Effect2dSetting().m_multipleMonsterDamage_diff.Length) ? 
				Vector2.zero : Battle2Util.Get_Effect2dSetting().m_multipleMonsterDamage_diff[item.spew_index];
		}

		// Runs every frame while the item is valid, so the number follows the unit's current
		// screen position plus the fixed offset.
		effect.m_x = item.cur_pos.x + diff.x;
		effect.m_y = item.cur_pos.y + diff.y;
	}

	/// <summary>
	/// 終了チェック
	/// </summary>
	private bool ITEM_IS_DONE( Battle2Effect2D.ITEM item )
	{
		return !item.valid;
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	public void START_DAMAGEPLAY()
	{
		m_cmnCtl.START();
	}

	/// <summary>
	/// 演出終了
	/// </summary>
	public void END_DAMAGEPLAY()
	{
		// まだ残ってたら、終了
		m_cmnCtl.END();
	}

	/// <summary>
	/// 演出追加
	/// </summary>
	public void DISPLAY_DAMAGE( int unit_index, int num )
	{
		m_cmnCtl.DISPLAY( unit_index, num );
	}

	/// <summary>
	/// 終了チェック
	/// </summary>
	public bool IS_DONE()
	{
		return m_cmnCtl.IS_DONE();
	}
}
