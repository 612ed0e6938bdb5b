/*
 * Builds the guest list for the bar's talk screen. The server's talk response is turned into one
 * entry per guest that is neither locked nor closed, each holding that guest's master and user
 * talks; with no response, 25 dummy entries are made. Rows are then recreated and bound by
 * UpdateList. The completion hook hands the rows' toggles to the limit button, so the talk button
 * is enabled only while a row is on. OnTalkClick passes the chosen entry to the talk-select panel
 * and switches to that panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class TalkNpcList : MLUIListTool
{
	/// <summary>Bar scene panels (BarScene.Panel_Kind).</summary>
	enum ML_PanelIndex
	{
		TALK_SELECT_LIST = (int)BarScene.Panel_Kind.talk_Select,
	}

	public MLPanelManagerWithHF m_PanelManager;
	public MLUIBtnLimitAction m_LimitBtn;

	private void Start()
	{
		// Registered as the list's completion hook so the limit button's toggles can be rebuilt
		// from the current rows.
		m_UpdateCompCB = _setMaterialLimitBtn;
	}

	private void _setMaterialLimitBtn()
	{
		if (null == m_Materials) return;

		var toggles = new List<UIToggle>();
		m_Materials.Do((go, index) => {
			var component = go.GetComponent<MLUITalkNpcParts>();
			if (null != component)
			{
				// Toggles are added in row order, so a toggle's index matches its row's index in
				// m_ListData, provided every row has the parts component; OnTalkClick relies on
				// this.
				toggles.Add(component.m_Btn.GetComponent<UIToggle>());
			}
		});
		m_LimitBtn.m_Toggles = toggles;
	}

	//==========================　リストデータ生成関数群　======================.

	// キャストとの会話 ・・・　エージェント言伝
	public void Initialize(NReq_talk_exec_talk.ResponseData i_ResExecTalk = null )
	{
		if( null != i_ResExecTalk )
		{
			_createListData(
				i_ResExecTalk.guest,
				i_ResExecTalk.talk,
				i_ResExecTalk.user_guest,
				i_ResExecTalk.user_talk
			);
		}
		else
		{
			_createDummyListData();
		}

		_initList();
	}

	// アカシックの会話
	public void Initialize( NReq_talk_get_talk.ResponseData i_ResGetTalk = null )
	{
		if( null != i_ResGetTalk )
		{
			_createListData(
				i_ResGetTalk.guest,
				i_ResGetTalk.talk,
				i_ResGetTalk.user_guest,
				i_ResGetTalk.user_talk
			);
		}
		else
		{
			_createDummyListData();
		}

		_initList();
	}



	/// <summary>
	/// 選択リストを作成
	/// </summary>
	private void _createListData(	NR_parts_mst_guest[] i_MstGuests, NR_parts_mst_talk[] i_MstTalks,
									NR_parts_user_guest[] i_UserGuests, NR_parts_user_talk[] i_UserTalks )
	{
		m_ListData = new List<MLUIListTool.ListDataBase>();

		// キャスト全てを見る
		i_MstGuests.Do( (mstGuset) => {
			// userGuest対応を探す
			NR_parts_user_guest userGuest = null;
			// If several user records share the guest id, the last one wins; with none, userGuest
			// stays null.
			i_UserGuests.Do( (ug) => {
				if( ug.guest_id == mstGuset.guest_id )
				{
					userGuest = ug;
				}
			});

			// 非表示解決
			bool bInList = true;
			// A guest is left out when its is_close or is_lock is 1 or more; a guest with no user
			// record counts as not closed, so is_close 0 and is_lock 0 give an entry.
			if( null != userGuest && ( 1 <= userGuest.is_close ) )
			{
				bInList = false;
			}

			// ロック解決
			if( 0 >= mstGuset.is_lock )
			{
				// キャストに関連する会話を抽出
				if( bInList )
				{
					// 会話を収集
					List<NR_parts_mst_talk> mstTalks = new List<NR_parts_mst_talk>();
					List<NR_parts_user_talk> userTalks = new List<NR_parts_user_talk>();

					// Talks are matched to the guest by guest_id only, with no lock or close
					// filtering; TalkSelectList applies those rules when it builds its own list.
					i_MstTalks.Do( (mstTk) => {
						if( mstGuset.guest_id == mstTk.guest_id )
						{
							mstTalks.Add( mstTk );
						}
					});

					i_UserTalks.Do( (ut) => {
						if( mstGuset.guest_id == ut.guest_id )
						{
							userTalks.Add( ut );
						}
					});

					m_ListData.Add(
						new NpcListData()
						{
							m_MstGuest		= mstGuset,
							m_UserGuest		= userGuest,
							m_MstTalk		= mstTalks,
							m_UserTalks		= userTalks
						}
					);
				}
			}
		});
	}



	private void _createDummyListData()
	{
		m_ListData = new List<MLUIListTool.ListDataBase>();

		// Each dummy row has a user guest and five user talks, but no master guest and no master
		// talks.
		Enumerable.Range(0, 25).Do( (index) => {
			NpcListData data = new NpcListData();
			data.m_UserTalks.Add( DummyDataUtility.CreateUserTalk() );
			data.m_UserTalks.Add( DummyDataUtility.CreateUserTalk() );
			data.m_UserTalks.Add( DummyDataUtility.CreateUserTalk() );
			data.m_UserTalks.Add( DummyDataUtility.CreateUserTalk() );
			data.m_UserTalks.Add( DummyDataUtility.CreateUserTalk() );
			data.m_UserGuest = DummyDataUtility.CreateUserGuest();
			m_ListData.Add( data );
		});
	}




	//========　リスト操作関連　=========
	// 初期化
	private void _initList()
	{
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
			var component = material.GetComponent<MLUITalkNpcParts>();
			if( null != component )
			{
				// Every row shares toggle group 2, so NGUI keeps at most one row on at a time.
				component.m_Btn.GetComponent<UIToggle>().group = 2;
				component.m_ListId = index;

				// データの引っ張ってくる
				NpcListData data = m_ListData[index] as NpcListData;
				
				component.Setting( data );
			}
		} );
	}



	// 会話のボタンが押された時、外側から参照できるように
	public void OnTalkClick()
	{
		// Starts at 0, so when no toggle is on, the first entry is sent.
		int id = 0;
		m_LimitBtn.m_Toggles.Do( (toggle, index) => {
			if( toggle.value )
			{
				id = index;
			}
		});

		var data = this.m_PanelManager.GetPanel( (int)ML_PanelIndex.TALK_SELECT_LIST );
		// m_ExData carries the chosen NpcListData to the talk-select panel before the switch.
		data.m_ExData = this.m_ListData[id];
		m_PanelManager.PanelChangeByIndex( (int)ML_PanelIndex.TALK_SELECT_LIST );
	}



	public NpcListData GetSelectedNpcListData()
	{
		if( null == m_Materials ) return null;

		// Stays -1 when no row is on, which gives null; if several rows were on, the last one
		// wins.
		var listIndex = -1;
		m_Materials.Do( (material, index) =>
		{
			var component = material.GetComponent<MLUITalkNpcParts>();
			if(	( null != component ) && component.m_Btn.GetComponent<UIToggle>().value	)
			{
				listIndex = index;
			}
		});
		if( -1 != listIndex )
		{
			return this.m_ListData[listIndex] as NpcListData;
		}

		return null;

	}


	/// <summary>
	/// リスト用のデータ
	/// </summary>
	public class NpcListData : MLUIListTool.ListDataBase
	{
		public NR_parts_mst_guest m_MstGuest;
		public NR_parts_user_guest m_UserGuest;
		public List<NR_parts_mst_talk> m_MstTalk = new List<NR_parts_mst_talk>();
		public List<NR_parts_user_talk> m_UserTalks = new List<NR_parts_user_talk>();

		public override void Destory()
		{
			// サーバーのデータ削除
			m_MstGuest = null;
			// Only the references are dropped here, before the base cleanup runs.
			m_MstTalk = null;
			m_UserGuest = null;
			m_UserTalks = null;
			base.Destory();
		}
	}
}
