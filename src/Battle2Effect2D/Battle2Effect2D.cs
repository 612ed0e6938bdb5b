/*
 * Provides the pooled item machinery shared by the critical, damage and miss displays. CmnControl
 * builds a fixed number of ITEM slots in INIT from a creation callback, snapshots unit data in
 * START, hands out the first free slot in DISPLAY and ticks every slot in UPDATE. ITEM looks its
 * unit up in the controller's lists, converts that unit's position to 2D coordinates and calls
 * back the owner's show and update functions. INIT must run before any other call, and START
 * before DISPLAY, or unit lookups return null and nothing is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Battle2Effect2D
{
	/// <summary>
	/// 表示反映情報：ユニット
	/// </summary>
	public class UNITINFO
	{
		public int unit_index;
		public Transform tr;
		public long user_character_id;
		/// <summary>
		/// Counts rapid consecutive shows on this unit; set back to 1 when the gap since
		/// last_showtime reaches the multiple-effect window.
		/// </summary>
		public int count;		// 何回表示したか
		public float last_showtime;	// 最終表示時刻

		/// <summary>
		/// Fetched again by unit_index on every access.
		/// </summary>
		public Battle2AI.BattleUnit unit {
			get {
				return Battle2Util.GetUnitData( unit_index );
			}
		}
		public bool bPlayerOrEnemy {
			get {
				return unit.bPlayerOrEnemy;
			}
		}

		public override string ToString()
		{
			if ( unit == null )
			{
				return "-null-";
			}
			
			if ( unit.m_charaData != null )
			{
				return unit.m_charaData.memberType.ToString();
			}
			if ( unit.m_monsterData != null ) {
				return unit.m_monsterData.name;
			}
			return "?";
		}
	}

	/// <summary>
	/// 表示反映情報：タッチコライダー位置
	/// </summary>
	public class UNITINFO_TOUCHCOLLIDERPOS
	{
		public int unit_index;
		public Vector3 position;
	}

	/// <summary>
	/// アイテム
	/// </summary>
	public class ITEM
	{
		public CmnControl pcnt; // 親コントローラ

		public readonly ITEMTYPE itemType;
		public readonly CmnControl cntl;
		public readonly System.Object effect;
		public readonly int index;

		/// <summary>
		/// True while the slot is in use; DISPLAY only takes slots where this is false.
		/// </summary>
		public bool valid;
		public int unit_index;
		public int cur_num;
		public Vector3 cur_pos;
		private Vector3 m_screenPos;	// 内部で利用
		public bool bSpew;
		/// <summary>
		/// Zero-based place within a run of rapid shows on the same unit, used by owners to pick a
		/// display offset.
		/// </summary>
		public int spew_index;	// 何個目なのか？
		
		public ITEM(
			CmnControl cnt,
			ITEMTYPE itype,
			CmnControl c,
			System.Object e,
			int i )
		{
			// INIT passes the same controller as both pcnt and cntl.
			pcnt = cnt;
			
			itemType = itype;
			cntl = c;
			effect = e;
			index = i;
		}
		
		public void Init()
		{
			m_screenPos = Vector3.zero;
			Reset();
		}
		
		public void Reset()
		{
			// Only valid and unit_index are cleared; number, position and spew data keep their
			// last values until the next show.
			valid = false;
			unit_index = -1;
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void ShowUpNum( int ui, int num )
		{
			cur_num = num;

			ShowUp( ui );
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void ShowUp( int ui )
		{
			// unit_index must be set first because unit_info finds the unit by it; ShowUp then
			// runs Update before the show callback, so cur_pos is set when the owner places its
			// effect.
			unit_index = ui;

			// 対象者のDB情報を取得する
			if ( unit_info == null )
			{
				// With no unit info for this index, valid stays false, so the slot remains free
				// and nothing is shown.
				return;
			}

			// 複数のアイテムが同時に出たら
			this.bSpew = Time.time - unit_info.last_showtime < Battle2Util.Get_Effect2dSetting().m_multiple2dEffectMaxTime;
			unit_info.count = 
				( bSpew == false ) ?
				1 :
					unit_info.count + 1;
			unit_info.last_showtime = Time.time;

			// 何個目なのか？
			spew_index = unit_info.count - 1;

			// 画面表示する
			this.valid = true;

			// 描画位置の設定をする！（for文じゃなくてUpdateで更新）
			this.Update();

			// 内部処理
			cntl.m_showFunc( this );
		}
		
		/// <summary>
		/// 表示
		/// </summary>
		public void Update()
		{
			// 表示してない場合は、処理しない
			if ( this.valid == false )
			{
				return;
			}
			
			// 反映情報がない場合は、表示OFF
			if ( unit_info == null )
			{
				// Frees the slot directly without calling the owner's hide callback.
				Reset();
				return;
			}

			// プレイヤー＆敵の場合
			if ( unit_info.bPlayerOrEnemy )
			{
				// HPの位置など
				m_screenPos = Battle2Coordinator.V.m_uiMan.GetStatusPos(
					unit_info.user_character_id );
			}
			// 3D情報から持ってくる場合
			else
			{
				// For other units the transform only gates the item, and the projected point is
				// the touch collider position captured in START rather than a live one;
				// bPlayerOrEnemy units instead take the UI status position found by
				// user_character_id.
				if ( unit_info.tr != null )
				{
					// ゲームビュー座標
					m_screenPos = _3dCam.WorldToScreenPoint(
						unit_info_touchColliderPos.position );

					// 2Dの座標系なので、zを消す
					m_screenPos = VectorUtil.Zero_Z( m_screenPos );
				}
				else
				{
					Reset();
					return;
				}
			}
			
			// 3Dの座標をUGUIへ変換する
			cur_pos = SetOrthoCamera.GetOrthoPointFromScreenPoint( m_screenPos );

			// 内部のUpdateを呼ぶ
			cntl.m_updateFunc( this );
		}

		////////////////////////////////
		/// 現在のカメラを返す
		private Camera _3dCam
		{
			get {
				return Battle2Coordinator.V.m_camMan.m_curCam;
			}
		}
		public UNITINFO unit_info
		{get{
			// Returns the first entry with this unit_index, or null when START has not run or the
			// unit was not collected.
			return cntl.m_unitInfo == null ? null :
				cntl.m_unitInfo.Find( i=>i.unit_index == this.unit_index );
		}}
		public UNITINFO_TOUCHCOLLIDERPOS unit_info_touchColliderPos
		{get{
			return cntl.m_unitInfo_touchColliderPos == null ? null :
				cntl.m_unitInfo_touchColliderPos.Find( i=>i.unit_index == this.unit_index );
		}}
	}

	/// <summary>
	/// 共通コントローラ
	/// </summary>
	public class CmnControl
	{

		////////////////////////////////
		/// 基本情報

		public readonly ITEMTYPE m_itemType;

		public List<ITEM> m_itemList;
		public List<UNITINFO> m_unitInfo;
		public List<UNITINFO_TOUCHCOLLIDERPOS> m_unitInfo_touchColliderPos;

		////////////////////////////////
		/// 汎用情報

		public readonly int m_num;


		////////////////////////////////
		/// 公開関数

		public Action<ITEM> m_showFunc;
		public Action<ITEM> m_hideFunc;
		public Action<ITEM> m_updateFunc;
		public Func<ITEM, bool> m_isDoneFunc;

		////////////////////////////////
		/// 共通コード

		public CmnControl( ITEMTYPE itype, int num )
		{
			m_itemType = itype;
			m_num = num;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void INIT(
			Func<System.Object> createfunc,
			Action<ITEM> showFunc,
			Action<ITEM> hideFunc,
			Action<ITEM> updateFunc,
			Func<ITEM, bool> isDoneFunc )
		{
			// 公開関数
			m_showFunc = showFunc;
			m_hideFunc = hideFunc;
			m_updateFunc = updateFunc;
			m_isDoneFunc = isDoneFunc;

			// アイテムリストを作る
			m_itemList = new List<ITEM>();
			// Every effect is created here up front; the pool never grows, so at most m_num items
			// show at once.
			for ( int i=0; i<m_num; i++ )
			{
				// アイテムを1個作る
				System.Object effect = createfunc();

				// アイテムに格納する
				ITEM item = new ITEM( this, m_itemType, this, effect, i );

				// 初期化しておく
				item.Init();

				// 配列に格納する
				m_itemList.Add( item );
			}
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public void UPDATE()
		{
			m_itemList.ForEach( i => { 
				i.Update();
			} );
		}

		////////////////////////////////
		/// 公開関数

		/// <summary>
		/// 場面開始
		/// </summary>
		public void START()
		{
			// 全アイテムをリセットする
			m_itemList.ForEach( i => { 
				// Frees every slot without calling the hide callback.
				i.Reset();
			} );

			////////////////////////////////
			/// 反映情報を取得する

			m_unitInfo = new List<UNITINFO>();
			m_unitInfo_touchColliderPos = new List<UNITINFO_TOUCHCOLLIDERPOS>();

			// 敵の情報を格納する
			foreach ( Battle2.MONSTERDATA monster in
				Battle2Info.enemyData.monsters )
			{
				// Only living monsters that have a touch collider are collected, together with
				// their collider position at this moment.
				if ( monster.monsterAlive != Battle2.ALIVEDEAD.ALIVE ) continue;

				Transform tr = monster.gobj_touch_collider == null ? null : monster.gobj_touch_collider.transform;
				if
				(
					tr != null
				)
				{
					m_unitInfo.Add( new UNITINFO() {
						unit_index = monster.unitIndex,
						tr = tr,
					} );

					m_unitInfo_touchColliderPos.Add( new UNITINFO_TOUCHCOLLIDERPOS()
					{
						unit_index = monster.unitIndex,
						position = monster.getTouchColliderPos()
					} );
				}
			}

			// プレイヤーの情報を格納する
			foreach ( Battle2.CHARADATA chara in
				Battle2Info.plyrData.charas )
			{
				// Players whose charaAlive is NONE are skipped; any other state is kept, with no
				// transform or collider position.
				if ( chara.charaAlive == Battle2.ALIVEDEAD.NONE ) continue;

				m_unitInfo.Add( new UNITINFO() {
					unit_index = chara.unitIndex,
					user_character_id = chara.user_character.user_character_id,
				} );
			}
		}

		/// <summary>
		/// 場面停止
		/// </summary>
		public void END()
		{
			// 表示してるアイテムを隠す
			m_itemList.ForEach(delegate(ITEM i) {
				// Only items in use get the hide callback.
				if ( i.valid ) m_hideFunc( i );
			} );
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void DISPLAY( int unit_index, int num = -1 )
		{
			// 非表示の未使用アイテムを探す。
			ITEM item = m_itemList.Find( i=> i.valid == false );
			// When every slot is in use, the request is dropped silently.
			if ( item == null ) return;

			// あったら、表示する
			item.ShowUpNum( unit_index, num );
		}

		/// <summary>
		/// 終了チェック
		/// </summary>
		public bool IS_DONE()
		{
			// True when no valid item reports not done; with the owners' callbacks, which return
			// !valid, this means no item is in use.
			return null == m_itemList.Find( i =>
				i.valid == true &&
				m_isDoneFunc( i ) == false
				);
		}
	}
}
