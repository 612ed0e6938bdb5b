/*
 * Shows the talks available with one guest. When the list is built, master talks are filtered by
 * lock, by closed user records, by a single random pick and by the current odaijin rank. Picking a
 * row sends the exec-talk request, rebuilds the list from the response while keeping the same
 * random talk, and plays the chosen talk's lines through the ADV manager with an enlarged action
 * collider. When the lines end, _removeAdvWindow shows the action panel again and shrinks the
 * collider; the next click on that panel hides both windows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class TalkSelectList : MLUIListTool
{
	/// <summary>
	/// Set only by Initialize when a controller is passed; a later Initialize without one keeps the
	/// earlier controller.
	/// </summary>
	private AdvWindowController m_AdvWindowController;

	private NReq_talk_exec_talk m_ReqExecTalk;
	public NReq_talk_exec_talk.ResponseData m_ResExecTalk;

	public MLAdvManager m_AdvManager;
	public NguiAdvWindowAttach m_AdvWindowAtttach;
	public MLSimpleAction m_SimpleAction;

	// データ貰ってくる用
	public TalkNpcList.NpcListData i_NpcListData;

	public NR_parts_mst_guest m_MstGuest;
	public NR_parts_user_guest m_UserGuest;
	public List<NR_parts_mst_talk> m_MstTalk = new List<NR_parts_mst_talk>();
	public List<NR_parts_user_talk> m_UserTalks = new List<NR_parts_user_talk>();


	//=================　ボタンのDelegate用　COLLBACK　============.
	// 利用しているボタンはバグで内部的にSendMessageを使っているので、コールバックはINSPECTORに見えるPublic型
	// 話かたの選択がされた時に呼ばれる
	[HideInInspector]
	public void _selectTalkSend( int i_id )
	{
		// Clearing the click callback and hiding the action panel keep it inert while the talk
		// plays; _removeAdvWindow restores both.
		m_SimpleAction.ClickCallBack = null;
		m_SimpleAction.Panel.alpha = 0f;

		// SE
		AudioManager.PlaySE( "se_001" );

		if( null != m_AdvWindowController )
		{
			// アドベンチャーメッセージウィンドウの表示初期化
			m_AdvWindowController.ResetMessageText();
			m_AdvWindowController.GetComponent<UIPanel>().alpha = 1f;
		}

		// Blocks input until the response arrives; the blocker ends before the error check, so it
		// also ends when the request fails.
		InteractionBlocker.Start();

		// 言伝実行
		TalkListData talkData = (m_ListData[i_id] as TalkListData);
		m_ReqExecTalk = new NReq_talk_exec_talk();
		// i_id is used directly as an index into the current m_ListData.
		m_ReqExecTalk.start(	talkData.m_MstGuest.guest_id,
								talkData.m_MstTalk.talk_id,
		(NReq_talk_exec_talk.ResponseData res) =>
		{
			InteractionBlocker.End();
			if( ErrorCheck.ResponceErrorCheck( res.header, true ) == false )
			{
				m_ResExecTalk = res;

				// 会話先相手のmst情報を引っ張ってくる
				NR_parts_mst_guest mstGuest = null;
				// The response arrays are narrowed to the selected guest; for the master guest and
				// the user guest the last match wins, and each stays null when nothing matches.
				res.guest.Do( mg => {
					if( mg.guest_id == talkData.m_MstGuest.guest_id )
					{
						mstGuest = mg;
					}
				});
				// user_guestを抜き出す
				NR_parts_user_guest userGuest = null;
				res.user_guest.Do( (ug) => {
					if( talkData.m_UserGuest.guest_id == ug.guest_id )
					{
						userGuest = ug;
					}
				});

				List<NR_parts_mst_talk> mstTalks = new List<NR_parts_mst_talk>();
				res.talk.Do( (mt) => {
					if( mt.guest_id == talkData.m_MstGuest.guest_id )
					{
						mstTalks.Add( mt );
					}
				});

				List<NR_parts_user_talk> userTalks = new List<NR_parts_user_talk>();
				res.user_talk.Do( (ut) => {
					if( ut.guest_id == talkData.m_MstGuest.guest_id )
					{
						userTalks.Add( ut );
					}
				});


				// 会話ListDataからTalkListを作る 　選択一発目はアレンジ先を同じ設定にするため、GusetDataには再度OrigianlListを渡す
				// The chosen talk is kept before the list is rebuilt.
				var chosenMstTalk = talkData.m_MstTalk;
				var chosenMstGuest = talkData.m_MstGuest;
				// Passing the previous random talk id keeps that same random talk eligible instead
				// of drawing a new one.
				_createListData( mstGuest, userGuest, mstTalks, userTalks, talkData.m_RandomTalkId );

				// リスト項目の更新
				DeleteAllMaterials();
				// Rows are recreated so that talks closed or opened by this exec show up in the
				// list.
				CreateMaterials( m_ListData.Count );
				UpdateList();

				// ADVの実行
				if( null != m_AdvManager )
				{
					// The talk kept before the rebuild is played, even if it has now closed.
					m_AdvManager.SendLines(
						chosenMstTalk,
						chosenMstGuest,
						_removeAdvWindow
					);

					// コライダー調整
					m_AdvWindowController.ExpansionCollider();

					// While lines play, the collider is set to 650x600 with centre y -100 and
					// object y -160; _removeAdvWindow later sets 650x200, centre y -300 and object
					// y -300.
					var collider = m_SimpleAction.GetComponent<BoxCollider2D>();
					if( null != collider )
					{
						collider.size = new Vector2( 650f, 600f );
						collider.center = new Vector2( 0f, -100 );
						collider.gameObject.transform.localPosition = new Vector3( collider.gameObject.transform.localPosition.x, -160f, collider.gameObject.transform.localPosition.z );
					}
				}
			}
		});
		
	}


	private void _removeAdvWindow()
	{
		if( null != m_SimpleAction )
		{
			// Runs when the lines finish: the action panel reappears, and its next click hides
			// both the ADV window and itself.
			m_SimpleAction.Panel.alpha = 1f;
			m_SimpleAction.ClickCallBack =
			() => {
				this.m_AdvWindowController.GetComponent<UIPanel>().alpha = 0f;
				m_SimpleAction.Panel.alpha = 0f;
			};

			var collider = m_SimpleAction.GetComponent<BoxCollider2D>();
			if( null != collider )
			{
				collider.size = new Vector2( 650f, 200f );
				collider.center = new Vector2( 0f, -300 );
				collider.gameObject.transform.localPosition = new Vector3( collider.gameObject.transform.localPosition.x, -300f, collider.gameObject.transform.localPosition.z );
			}
		}

		// コライダーの調整
		m_AdvWindowController.RestoreCollider();
	}


	//====　データを元にリストを作成　未初回再生は一度使うと二度と選べなくなる　記録は専用のNReq_talk_exec_talのmst_widgetに残る　===.
	// 言伝先にデータを持たせないと、ListDataの自己作製を削除した時にデータが送れない
	// 発見されるまで抽選するため、TalkListが0個になることはない
	private void _createListData(	NR_parts_mst_guest i_MstGuest, NR_parts_user_guest i_UserGuest,
									List<NR_parts_mst_talk> i_MstTalks, List<NR_parts_user_talk> i_UserTalks, string i_randmTalkId = "" )
	{
		// Rebuilt from scratch each time; callers then recreate the rows from its count.
		m_ListData = new List<MLUIListTool.ListDataBase>();

		// Stays empty when no random-type talk is eligible.
		string randomTalkId = string.Empty;

		List<NR_parts_mst_talk> randomTalk = new List<NR_parts_mst_talk>();

		// リスト生成前にランダム会話を決める
		if( string.Empty == i_randmTalkId )
		{
			// A random-type talk is eligible unless some user record for it has is_close of 1 or
			// more.
			i_MstTalks.Do( mt => {
				if( mt.type == Def.MASTERTALK.RAMDOM )
				{
					bool isEnable = true;
					// 未初回フラグが発見されたら消す
					i_UserTalks.Do( ut => {
						if( mt.talk_id == ut.talk_id &&
							1 <= ut.is_close )
						{
							isEnable = false;
						}
					});

					// 残ったらリストに登録( 何も残って無い時はIDがstring.Emptyのまま）
					if( isEnable )
					{
						randomTalk.Add( mt );
					}
				}
			});

			// ランダムに選択
			if( 0 < randomTalk.Count )
			{
				// The integer Range excludes its upper bound, so with 3 eligible talks rnd is 0, 1
				// or 2.
				var rnd = UnityEngine.Random.Range( 0, randomTalk.Count );
				randomTalkId = randomTalk[rnd].talk_id;
			}
		}
		else
		{
			// 外部からランダムのID指定
			randomTalkId = i_randmTalkId;
		}

		// A talk is listed only if it is not locked, has no closed user record and passes its type
		// rule; for example, a PLUM odaijin talk appears only when Global.commParam.odaijin equals
		// 3.
		i_MstTalks.Do( (mstTk) =>
		{
			NR_parts_user_talk userTalk = null;
			bool bInList = true;

			// ロック解決の判定
			if( 1 <= mstTk.is_lock )
			{
				bInList = false;
			}

			// 非表示解決
			// 発見されているか見る & user_talkデータを渡す
			i_UserTalks.Do( (userTk) =>
			{
				if( mstTk.talk_id == userTk.talk_id )
				{
					if( 1 <= userTk.is_close )
					{
						bInList = false;
					}
					else
					{
						// The user record is kept only when it is not closed; a closed record for
						// the same talk still sets bInList to false.
						userTalk = userTk;
					}
				}
			});


			// トークごとの抽選
			//====　通称別抽
			// ランダム　→　選ばれていたIDなら登録可能
			if( mstTk.type == Def.MASTERTALK.RAMDOM )
			{
				// Of the random-type talks, only the one drawn or passed in survives.
				if( mstTk.talk_id != randomTalkId )
				{
					bInList = false;
				}
			}

			// 大尽階級で切る
			else if( mstTk.type == Def.MASTERTALK.ODAIJIN_PINE1 )
			{
				if( Global.commParam.odaijin != (int)MLUIOdaijinManager.RANK.PINE )
				{
					bInList = false;
				}
			}
			else if( mstTk.type == Def.MASTERTALK.ODAIJIN_BAMBOOS2 )
			{
				if( Global.commParam.odaijin != (int)MLUIOdaijinManager.RANK.BAMBOO )
				{
					bInList = false;
				}
			}
			else if( mstTk.type == Def.MASTERTALK.ODAIJIN_PLUM3 )
			{
				if( Global.commParam.odaijin != (int)MLUIOdaijinManager.RANK.PLUM )
				{
					bInList = false;
				}
			}



			if( bInList )
			{
				// 会話情報を登録
				TalkListData data = new TalkListData();
				data.m_MstGuest = i_MstGuest;
				data.m_UserGuest = i_UserGuest;
				data.m_MstTalk = mstTk;
				data.m_UserTalk = userTalk;
				// Every row carries the random id so that a selection can pass it back into this
				// method.
				data.m_RandomTalkId = randomTalkId;
				m_ListData.Add( data );
			}
		});
	}// create_ListData() end


	//=======　通信ここまで　=======

	// 初期化
	public void Initialize( TalkNpcList.NpcListData i_NpcListData = null, AdvWindowController i_AdvWindowController = null )
	{
		if( null != i_AdvWindowController )
		{
			m_AdvWindowController = i_AdvWindowController;
		}

		// Without NPC data the current m_ListData is reused to rebuild the rows.
		if( null != i_NpcListData )
		{
			_createListData( i_NpcListData.m_MstGuest, i_NpcListData.m_UserGuest, i_NpcListData.m_MstTalk, i_NpcListData.m_UserTalks );
		}

		// 削除
		DeleteAllMaterials();

		// 作成
		CreateMaterials( m_ListData.Count );

		// リスト項目の更新
		UpdateList();
	}


	/// <summary>
	/// リストの更新
	/// </summary>
	public override void UpdateList()
	{
		if( null == m_Materials ) return;

		m_Materials.Do( (material, index) =>
		{
			var component = material.GetComponent<MLUITalkSelectParts>();
			if( null != component )
			{
				// Group 2 makes the rows act as radio buttons, at most one on at a time.
				component.m_Btn.GetComponent<UIToggle>().group = 2;
				component.m_ListId = index;

				// データの引っ張ってくる
				TalkListData data = m_ListData[index] as TalkListData;
				
				component.Setting( data );

				// 呼び出すボタン登録
				var dele = new NGUIEventDelegate( this, "_selectTalkSend" );
				component.SetDelegate( dele );
			}
		} );
	}


	/// <summary>
	/// リスト用のデータ
	/// </summary>
	public class TalkListData : MLUIListTool.ListDataBase
	{
		public NR_parts_mst_guest m_MstGuest;
		public NR_parts_mst_talk m_MstTalk;
		public NR_parts_user_guest m_UserGuest;

		/// <summary>
		/// The random id in effect when this row was built; it is passed back into _createListData
		/// after a selection.
		/// </summary>
		public string m_RandomTalkId = string.Empty;
		public NR_parts_user_talk m_UserTalk;

		public override void Destory()
		{
			// サーバーのデータ削除
			m_MstGuest = null;
			m_MstTalk = null;
			m_UserGuest = null;
			m_UserTalk = null;
			base.Destory();
		}
	}
}
