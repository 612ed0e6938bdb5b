/*
 * Handles taps on objects in the dungeon room. A touch-up gesture is raycast from the main 3D
 * camera, and the hit object's name prefix picks the case: a room item, a floor item, a deposit or
 * a slot machine. A match moves the state machine into a request state, which saves the player
 * position and dungeon state and sends a network request. The callback copies the returned user
 * data into Global.param.user and fills m_getItemList. Next comes the open step, then an alert
 * whose close returns to S_IDLE. The touch handler fills m_coItem and m_data for the later states,
 * and touches are ignored unless the current state is S_IDLE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonTouchObjes : MonoBehaviour
{
	/// <summary>
	/// Empty when the response listed items, the server message when it listed none, and fixed
	/// failure text in S_ERROR; CreateModalMessage then appends one line per collected item.
	/// </summary>
	public string m_strModalMessage { get; private set; }

	/// <summary>
	/// Each state method does its one-time setup when bFirst is true, and some poll on later
	/// updates.
	/// </summary>
	private SimpleStateMachineWaitCnt m_sm;
	/// <summary>
	/// Data of the touched item or deposit; the open states set its is_open flag before saving.
	/// </summary>
	DungeoonRoomProfile.TDMData m_data;

	/// <summary>
	/// Fetched lazily by m_activeDrumPad from this GameObject.
	/// </summary>
	private DungeonDrumPad m_dpad;
	
	/// <summary>
	/// Collider of the touched object, set before entering a request state and read by the request,
	/// open and modal states; the alert's close callback clears it.
	/// </summary>
	private Collider m_coItem;

	/// <summary>
	/// 獲得アイテムリスト
	/// </summary>
	public List<ITEM> m_getItemList = new List<ITEM>();

	/// <summary>
	/// エラーメッセージ
	/// </summary>
	string m_strErrorMessage;

	/// <summary>
	///アイテム獲得のモーション
	/// </summary>
	DungeonRoomItem m_dungeonRoomItem;
	private void Awake()
	{
	}

	private void Start()
	{
		m_sm = new SimpleStateMachineWaitCnt();
		m_sm.Goto( S_IDLE );
	}

	private void Update()
	{
		m_sm.Update();
	}
	
	/// <summary>
	/// Does nothing; the touch handler acts only while this is the current state.
	/// </summary>
	private void S_IDLE( bool bFirst )
	{}
	
	/// <summary>
	/// ダンジョンのアイテム取得
	/// </summary>
	private void S_GET_TREASURE( bool bFirst )
	{
		// The request is sent only on the first call, so it fires once per touch; the state stays
		// here until the callback calls Goto.
		if( bFirst == true )
		{
			//落ちている宝箱取得リストをクリア
			m_getItemList.Clear();
			//プレイヤーポジション保存
			DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
			//ダンジョン歩数等保存
			DungeonRestore.Save();
			NReq_dungeon_get_treasure NetReq1 = new NReq_dungeon_get_treasure( );
			DungeonRoomItem coItemRoomItem = m_coItem.gameObject.GetComponent<DungeonRoomItem>();
			// The item's is_deposit value is sent as the request's third argument.
			int is_delete = coItemRoomItem.TDMData.is_deposit;
			NetReq1.start( DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, is_delete, ( NReq_dungeon_get_treasure.ResponseData res ) =>
			{
				// A false result means no error, so the normal path runs on false.
				if( ErrorCheck.ResponceErrorCheck( res.header, true ) == false )
				{
					// Replaces the cached user data with the server's copy; only the tank list is
					// set with false as the second argument.
					Global.param.user.SetUserParam( res.user_param );
					Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon, true );
					Global.param.user.SetUserCharacterArmorList( res.user_character_armor, true );
					Global.param.user.SetUserToolList( res.user_tool, true );
					Global.param.user.SetUserTankList( res.user_tank, false );
					Global.param.user.SetUserTankBaseList( res.user_tank_base, true );
					Global.param.user.SetUserTankPartsList( res.user_tank_parts, true );
					Global.param.user.SetUserTankOtherList( res.user_tank_other, true );
					Global.param.user.SetUserTankShellList( res.user_tank_shell, true );
					Global.param.user.SetUserTankDecalList( res.user_tank_decal, true );
					Global.param.user.SetUserGetItemList( res.user_get_item );
					// Both branches open the same state and differ only in the message: with items
					// it starts empty and the list supplies the text, without items the server
					// text is shown as is.
					if( 0 < res.get_item.Length )
					{
						m_strModalMessage = string.Empty;
						foreach( NR_parts_item getitem in res.get_item )
						{
							// Entries that are null or lack an item_id are skipped; every kept
							// entry carries res.message as its text template.
							if( getitem != null && !string.IsNullOrEmpty( getitem.item_id ) )
							{
								string itemname = GetItemName( getitem );
								ITEM itemdata = new ITEM( getitem.item_num, itemname, res.message );
								m_getItemList.Add( itemdata );
							}
						}
						m_sm.Goto( S_SHOW_OPEN_TREASURE );
					}
					else
					{
						m_strModalMessage = res.message;
						m_sm.Goto( S_SHOW_OPEN_TREASURE );
					}
				}
				else
				{
					// Any error response shows the fixed failure alert.
					m_sm.Goto( S_ERROR );
				}
			} );

		}
	}
	/// <summary>
	/// ダンジョンの預け物取得
	/// </summary>
	private void S_GET_DEPOSIT( bool bFirst )
	{
		if( bFirst == true )
		{
			//落ちている宝箱取得リストをクリア
			m_getItemList.Clear();
			//プレイヤーポジション保存
			DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
			//ダンジョン歩数等保存
			DungeonRestore.Save();
			NReq_dungeon_get_deposit NetReq1 = new NReq_dungeon_get_deposit(  );
			// Same flow as S_GET_TREASURE, with no is_deposit argument, continuing to
			// S_SHOW_OPEN_DEPOSIT.
			NetReq1.start( DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, ( NReq_dungeon_get_deposit.ResponseData res ) =>
			{
				if( ErrorCheck.ResponceErrorCheck( res.header, true ) == false )
				{
					Global.param.user.SetUserParam( res.user_param );
					Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon, true );
					Global.param.user.SetUserCharacterArmorList( res.user_character_armor, true );
					Global.param.user.SetUserToolList( res.user_tool, true );
					Global.param.user.SetUserTankList( res.user_tank, false );
					Global.param.user.SetUserTankBaseList( res.user_tank_base, true );
					Global.param.user.SetUserTankPartsList( res.user_tank_parts, true );
					Global.param.user.SetUserTankOtherList( res.user_tank_other, true );
					Global.param.user.SetUserTankShellList( res.user_tank_shell, true );
					Global.param.user.SetUserTankDecalList( res.user_tank_decal, true );
					Global.param.user.SetUserGetItemList( res.user_get_item );
					if( 0 < res.get_item.Length )
					{
						m_strModalMessage = string.Empty;
						foreach( NR_parts_item getitem in res.get_item )
						{
							if( getitem != null && !string.IsNullOrEmpty( getitem.item_id ) )
							{
								string itemname = GetItemName( getitem );
								ITEM itemdata = new ITEM( getitem.item_num, itemname, res.message );
								m_getItemList.Add( itemdata );
							}
						}
						m_sm.Goto( S_SHOW_OPEN_DEPOSIT );
					}
					else
					{
						m_strModalMessage = res.message;
						m_sm.Goto( S_SHOW_OPEN_DEPOSIT );
					}
				}
				else
				{
					m_sm.Goto( S_ERROR );
				}
			} );

		}
	}
	/// <summary>
	/// 自動販売機画面
	/// </summary>
	private void S_SHOW_VENDERINGMACHINE( bool bFirst )
	{
		if( bFirst == true )
		{
			//プレイヤーポジション保存
			DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
			//ダンジョン歩数等保存
			DungeonRestore.Save();

			// The state stays here while the vending modal is open; its close callback saves
			// position and progress again and returns to idle.
			Dungeon2D.instance.modalManager.OpenVenderModal( DungeonInfo.m_machine_id, () =>
			{
				//プレイヤーポジション保存
				DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
				//ダンジョン歩数等保存
				DungeonRestore.Save();
				m_sm.Goto( S_IDLE );
			} );
		}
	}
	/// <summary>
	/// 宝箱の取得
	/// </summary>
	private void S_SHOW_OPEN_TREASURE( bool bFirst )
	{
		if( bFirst == true )
		{
			if( DungeonSetup2.V != null )
			{
				//パッドをロックして見えなくする
				DungeonSetup2.V.m_drumPad.Reset();
				// The pad stays locked until the item alert closes.
				DungeonSetup2.V.m_drumPad.SetLock( true );
			}

			DungeonInfo.m_Player.DispExclamationMark( false );

			if( m_coItem != null )
			{
				// Sends EMERGE to the components on the touched object.
				m_coItem.SendMessage( "EMERGE" );
			}

			if( m_data != null )
			{
				// The opened flag is set before DungeonRestore.Save runs.
				m_data.is_open = true;
				//プレイヤーポジション保存
				DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
				//ダンジョン歩数等保存
				DungeonRestore.Save();
			}

			m_dungeonRoomItem = m_coItem.gameObject.GetComponent<DungeonRoomItem>();
			// Starts the item motion; the calls below poll it on each update.
			m_dungeonRoomItem.Play();
		}


		if( m_dungeonRoomItem.IsDone() )
		{
			// Moves on only once the item motion reports done.
			m_sm.Goto( S_SHOW_ITEM_MODAL );
		}
	}

	/// <summary>
	/// 預け物の出現
	/// </summary>
	private void S_SHOW_OPEN_DEPOSIT( bool bFirst )
	{
		if( bFirst == true )
		{
			if( DungeonSetup2.V != null )
			{
				//パッドをロックして見えなくする
				DungeonSetup2.V.m_drumPad.Reset();
				DungeonSetup2.V.m_drumPad.SetLock( true );
			}

			DungeonInfo.m_Player.DispExclamationMark( false );

			if( m_coItem != null )
			{
				m_coItem.SendMessage( "EMERGE" );
			}

			if( m_data != null )
			{
				m_data.is_open = true;
				//プレイヤーポジション保存
				DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
				//ダンジョン歩数等保存
				DungeonRestore.Save();
			}

		}
		// Deposits have no motion to wait for, so the modal opens on the same first call.
		m_sm.Goto( S_SHOW_ITEM_MODAL );
	}

	private void S_SHOW_ITEM_MODAL( bool bFirst )
	{
		if( bFirst == true )
		{
			// Tutorial flags for pickups: the first pickup (counter 0) marks 2_3_3 and later ones
			// mark 2_3_6, then the counter goes up. The close callback reads the new value, so the
			// first pickup's close sees 1 and marks 2_3_4, and the second sees 2 and marks 2_3_7.
			if( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
			{
				if( TQ_MainControl.m_iGetNum == 0 )
				{
					TQ_MainControl.TQ2_Dungeon_2_3_3_Done = true;
				}
				else
				{
					TQ_MainControl.TQ2_Dungeon_2_3_6_Done = true;
				}
				TQ_MainControl.m_iGetNum ++;
			}
			
			// Turns the base message plus the collected item list into the final alert text.
			m_strModalMessage = CreateModalMessage( m_strModalMessage );

			var modal = Dungeon2D.instance.modalManager.general.Alert( m_strModalMessage, () =>
			{
				// Unlocks the pad that the open states locked.
				DungeonSetup2.V.m_drumPad.SetLock( false );
				if( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
				{
					if( TQ_MainControl.m_iGetNum == 1 )
					{
						TQ_MainControl.TQ2_Dungeon_2_3_4_Done = true;
					}
					else
					{
						TQ_MainControl.TQ2_Dungeon_2_3_7_Done = true;
					}
				}
				
				DungeonRoomItem cRoomItem = m_coItem.gameObject.GetComponent<DungeonRoomItem>();
				if( cRoomItem != null )
				{
					// The item is hidden only after the alert closes, and the state then returns
					// to idle so new touches are accepted.
					cRoomItem.Hide();
				}
				m_coItem = null;
				m_sm.Goto( S_IDLE );
			} );

			if( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
			{
				// In the tutorial, the alert's first button is the one made active.
				MLTutorialManager.SetActiveBtn( modal.Buttons[ 0 ] );
			}
		}
	}
	
	/// <summary>
	/// アイテム取得失敗
	/// </summary>
	private void S_ERROR( bool bFirst )
	{
		if( bFirst == true )
		{
			// Fixed failure text, shown whatever the error was.
			m_strModalMessage = "アイテムの取得に失敗しました。\n通信環境が良い場所で行って下さい。";

			var modal = Dungeon2D.instance.modalManager.general.Alert( m_strModalMessage, () =>
			{
				m_sm.Goto( S_IDLE );
			} );

			if( TQ_MainControl.Dungeon_RoomSet_TQ2 == true )
			{
				MLTutorialManager.SetActiveBtn( modal.Buttons[ 0 ] );
			}
		}
	}

	// ドラムパッドが表示されているか
	public bool m_activeDrumPad
	{
		get
		{
			// Looks up the DungeonDrumPad on this GameObject only the first time the property is
			// read.
			if ( m_dpad == null )
				m_dpad = GetComponent<DungeonDrumPad>();

			return m_dpad.IsActive();
		}
	}
	
	void OnEnable()
	{
		// Subscribes while enabled; OnDisable removes the same handler.
		IT_Gesture.onTouchUpE += IT_Gesture_onTouchUpE;
	}
	
	void OnDisable()
	{
		IT_Gesture.onTouchUpE -= IT_Gesture_onTouchUpE;
	}
	
	void IT_Gesture_onMouse1UpE(Vector2 pos)
	{
		IT_Gesture_onTouchUpE( pos );
	}
	
	void IT_Gesture_onTouchUpE( Vector2 pos )
	{
		// During the tutorial, all input is ignored unless the 2_3_2 exception flag is set.
		if ( TQ_MainControl.Dungeon_DisableAllInput == true && TQ_MainControl.Dungeon_2_3_2_CanHit_Only == false )
		{
			return;
		}
		// Only one touch is handled at a time, because every other state rejects new touches.
		if ( m_sm.CheckState( S_IDLE ) == false ) return;
		if ( Global.usedMouseOn2D ) return;			// ドラムパッド操作でのタッチ
		if ( m_activeDrumPad ) return;				// ドラムパッドが表示されている
		if ( Dungeon2D.instance.baseModalManager.isOpenModal ) return;	// 開いているウィンドウが存在する

		Camera camera = DungeonCamera_3dMain.V.camera;
		// The player character's layer is excluded, so the character never blocks the ray.
		RaycastHit? maybeHit = CameraUtil.GetHitInfoByScreenPoint( camera,
		                                                           pos,
		                                                           ~LayerMask.GetMask( "MLCharacter" ) );
		if ( maybeHit.HasValue )
		{
			var hit = maybeHit.Value;
			if ( hit.collider.gameObject.name.StartsWith( "Cmn_Item" ) == true )
			{
				Collider co = hit.collider;
				DungeonRoomItem cItem = co.gameObject.GetComponent<DungeonRoomItem>();
				// m_data is set from any Cmn_Item hit, before the distance check.
				m_data = cItem.TDMData;
				// タッチしたオブジェクトの座標が近いかどうか
				if ( isNear( co.gameObject.transform ) == true )
				{
					// A hidden item within reach is only revealed by this touch. A visible one
					// starts the treasure request, but only while the exclamation mark is shown.
					if ( cItem.isHide == true )
					{
						co.SendMessage( "SHOW" );
					}
					else
					{
						// Tutorial gate: with input disabled, pickups need the 2_3_3 exception
						// flag.
						if ( TQ_MainControl.Dungeon_DisableAllInput == true && TQ_MainControl.Dungeon_2_3_3_CanHit_Only == false )
						{
							return;
						}
						if ( DungeonInfo.m_Player.m_csCtrlExclamationMark.m_bDispExclamationMark )
						{
							m_coItem = co;
							m_sm.Goto( S_GET_TREASURE );
						}
					}
				}
			}
			else if ( hit.collider.gameObject.name.StartsWith( "item_Floor" ) == true )
			{
				GameObject hitGameObject = hit.collider.gameObject;
				// Floor item colliders sit on a child; the DungeonRoomItem and its collider are
				// taken from the parent. This path has no distance check.
				DungeonRoomItem cItem = hitGameObject.transform.parent.gameObject.GetComponent<DungeonRoomItem>();
				Collider co = cItem.collider;
				// Hidden floor items ignore the touch.
				if ( cItem.isHide == true )
				{
				}
				else
				{
					if ( TQ_MainControl.Dungeon_DisableAllInput == true && TQ_MainControl.Dungeon_2_3_3_CanHit_Only == false )
					{
						return;
					}
					if ( DungeonInfo.m_Player.m_csCtrlExclamationMark.m_bDispExclamationMark )
					{
						// Here m_data and m_coItem are set only when the request actually starts.
						m_data = cItem.TDMData;
						m_coItem = cItem.collider;
						m_sm.Goto( S_GET_TREASURE );
					}
				}
			}
			else if ( hit.collider.gameObject.name.StartsWith( "trsr_" ) == true )
			{
				// タッチしたオブジェクトの座標が近いかどうか
				if ( isNear( hit.collider.gameObject.transform ) == true )
				{
					// Deposits need only the distance check, with no exclamation-mark condition.
					DungeonDeposit cRoomDeposit = hit.collider.gameObject.GetComponent<DungeonDeposit>();
					m_data = cRoomDeposit.TDMData;
					m_coItem = hit.collider;
					m_sm.Goto( S_GET_DEPOSIT );
				}
			}
			else if ( hit.collider.gameObject.name.StartsWith( "Cmn_Slo" ) == true )
			{
				// タッチしたオブジェクトの座標が近いかどうか
				if ( isNear( hit.collider.gameObject.transform ) == true )
				{
					// The slot's id is stored in DungeonInfo, and the vending state passes it to
					// the modal.
					DungeonInfo.m_machine_id = hit.collider.gameObject.GetComponent<DungeonRoomSlot>().m_data.id;
					m_sm.Goto( S_SHOW_VENDERINGMACHINE );
				}
			}
		}
	}

	bool isNear( Transform _hit )
	{
		// The full 3D distance is used, height included. An item 60 units away counts as near,
		// while one at 70.5 does not; 70 itself is still near.
		float dx = ( _hit.position - DungeonInfo.m_Player.transform.position ).magnitude;
		if ( dx <=70f )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// アイテム名称取得
	/// </summary>
	public string GetItemName( NR_parts_item item )
	{
		string itemName = string.Empty;
		string item_id = item.item_id;
		// The part of item_id before the first underscore picks the master table, and the full id
		// is passed to the lookup. For example, an id split to "TC" reads the tank base data. An
		// id with no underscore is compared whole, and a prefix that matches no case returns an
		// empty string.
		string[] strs = item_id.Split( '_' );
		switch ( strs[ 0 ] )
		{
			// 武器
			case "HW":  // 射撃武器
			case "AW":  // 格闘武器
				{
					var MST_item = Global.param.master.GetMstCharacterWeaponData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			// 防具
			case "HA":  // 頭防具
			case "HO":  // 体防具
				{
					var MST_item = Global.param.master.GetMstCharacterArmorData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			// 道具
			case "HI":  // ヘルプツール
			case "AI":  // 攻撃ツール
			case "TI":  // 戦車用ツール
			case "MI":  // メンテナンスツール
				{
					var MST_item = Global.param.master.GetMstToolData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			// 戦車関係
			case "TS":  //	戦車用砲弾
				{
					var MST_item = Global.param.master.GetMstTankShellData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			case "TW":  //	戦車用ウェポン
			case "TU":  //	戦車用ユニット
			case "TE":  //	戦車用エンジン
			case "TA":  //	戦車用アーマー
				{
					var MST_item = Global.param.master.GetMstTankPartsData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			case "TO":  //	戦車用その他パーツ
				{
					var MST_item = Global.param.master.GetMstTankOtherData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			case "TC":  //	戦車用シャーシ
			case "TT":  //	戦車用船体
			case "TF":  //	戦車用ファイアコントロール
				{
					var MST_item = Global.param.master.GetMstTankBaseData( item_id, true );
					itemName = MST_item.name;
				}
				break;
			// 戦車
			case "itid":
				{
					var MST_item = Global.param.master.GetMstInitTankData( item_id, true );
					itemName = MST_item.name;
				}
				break;
		}
		return itemName;
	}

	/// <summary>
	/// メッセージボックスの文言作成
	/// </summary>
	/// <returns></returns>
	private string CreateModalMessage( string _strModalMessage )
	{
		string strModalMessage = _strModalMessage;

		// With no collected items, the base message is returned unchanged, which is the
		// server-message case.
		if ( m_getItemList.Count == 0 )
		{
			return strModalMessage;
		}

		foreach ( ITEM item in m_getItemList )
		{
			// For a count above 1, the count is inserted before the found phrase; for example, num
			// 3 yields "3個見つけた！". Every item uses the same server template with "[item]" replaced
			// by its name, and each line ends with a newline.
			if ( item.num > 1 )
			{
				string str = item.message.Replace( "[item]", item.name );
				str = str.Replace( "見つけた！", item.num.ToString() + "個見つけた！" );
				strModalMessage += str;
			}
			else
			{
				string str = item.message.Replace( "[item]", item.name );
				strModalMessage += str;
			}
			strModalMessage += "\n";
		}

		return strModalMessage;
	}

	/// <summary>
	/// 取得アイテムの情報を格納
	/// </summary>
	public class ITEM
	{
		public ITEM()
		{

		}
		/// <summary>
		/// The properties can be set only through this constructor; the empty constructor leaves
		/// the name and message null and num at 0.
		/// </summary>
		public ITEM( int _num, string _name, string _message )
		{
			name = _name;
			num = _num;
			message = _message;

		}
		public int num { get; private set; }
		public string name { get; private set; }
		public string message { get; private set; }
	}
}
