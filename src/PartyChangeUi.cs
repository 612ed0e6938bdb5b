/*
 * Drives a party-editing panel that lists the player's avatars or tanks, lets one be picked, and
 * writes the pick into one team slot. A state machine created in Awake and ticked in Update sends
 * StartPanel to _beforeShowPanel. That state either builds the list from incoming TeamingData
 * through Init, or restores the earlier pick's highlight through ReView when PartyPanalViewData
 * arrives. SetViewItems picks the avatar or tank source from viewCode, applies the default sort
 * and hands the list to ViewPartyMemberItems, which reuses tiles from the Stok pools and records
 * the shown ones in the used dictionaries. Filter, sort and page changes redraw from nowView;
 * Change copies the pick into nowItems, and Back writes it into myTeamingData before switching to
 * panel 10.
 */
using UnityEngine;
using System.Collections.Generic;


/***************************/
/*	パーティ編成変更パネル
/***************************/
public class PartyChangeUi : CharacterListBase
{

	/***************************/
	// パーティパーツ情報取得初期化
	#region[UI.Buttom]
	//アバター
	public PartyDataItem[] nowItems;

	/// <summary>
	/// Tile that Init sets up empty with MemberClick and SetRemoveMemberItem; whether it is active
	/// also decides if ViewPartyMemberItems skips avatars through CheckMambers.
	/// </summary>
	public GameObject removeItemObj;

	// 変更中のアバター情報
	public UISprite numSprite;
	/// <summary>
	/// Shows "count/character_max" in avatar mode and only the count in tank mode.
	/// </summary>
	public UILabel numLabel;
	public UILabel filterLabel;
	public UILabel sortLabel;
	/// <summary>
	/// In tank mode shows tankUtil.NONE_TANK_MSG when the list is empty; cleared in every other
	/// case.
	/// </summary>
	public UILabel noneItemLabel;

	/// <summary>
	/// Enabled by SetViewItems in avatar mode only, so tanks cannot be filtered.
	/// </summary>
	public UIButton filterButton;

	// フィルタウィンドウ
	public UIModal filterModal;

	// ソートウィンドウ
	public UIModal avatarSortModal;
	/// <summary>
	/// Opened by ChangeSortType instead of avatarSortModal when viewCode is Tank.
	/// </summary>
	public UIModal tankSortModal;

	/// <summary>
	/// Parent of every shown tile and of DummyGridObj; its UIGrid is fetched once in Init and
	/// repositioned after each redraw.
	/// </summary>
	public Transform memberViewArea;

	public UIScrollView scroll;

	//親のグリッド
	private UIGrid grid;

	/// <summary>
	/// Placeholder re-parented under memberViewArea after every redraw; shown when no tile was
	/// drawn, or during a leader change when at most one was.
	/// </summary>
	public GameObject DummyGridObj;
	#endregion



	#region[Stok]
	//表示中のアバター
	private List<PartyDataItem> avatarItemsStok;
	//表示中のタンク
	private List<PartyDataItem> tankItemsStok;

	//表示中のアバター
	private Dictionary<string,PartyDataItem> usedAvatarItems;
	//表示中のタンク
	private Dictionary<string,PartyDataItem> usedTankItems;


	//そこから抜け出した際にしまっておくデータ
	private TeamingData myTeamingData;
	/// <summary>
	/// Copied from TeamingData in Init; every method branches on it to choose the avatar or the
	/// tank path.
	/// </summary>
	private AssembleyUtil.ViewType viewCode;

	//アバター情報インデックス	
	//クラスだけど値型扱いなので、いじると直ぐに反映されちゃう。
	//キャッシュ用途に利用しないようにする。
	private AvatarDataIndex avatarIndex;
	/// <summary>
	/// Tank counterpart of avatarIndex, read by id when tiles and nowItems[1] are filled.
	/// </summary>
	private TankDataIndex tankIndex;
	//アバターリスト
	private List<AssembleParamBase> memberList;
	//アバターデータの管理
	private AvatarDataUtil avatarUtil;
	//タンクデータの管理
	private TankDataUtil tankUtil;
	//対象メンバーのナンバー
	private int selectNo;

	/// <summary>
	/// Set by Init when, in avatar mode with a filled slot, a team in user_team_list has the same
	/// no as myTeamingData; it changes when DummyGridObj is shown.
	/// </summary>
	private bool isLeaderChange;

	/// <summary>
	/// In this class it is only set to null, by DestroyPartyChange.
	/// </summary>
	private List<GameObject> ViewListObject;
	//現在のフィルター
	private int filterCode = 0;
	//現在のソートデータ
	private SortData sortData;

	/// <summary>
	/// The list that filter, sort and paging redraw from: SetViewItems points it at memberList,
	/// FilterExect replaces it with the filtered result, and SortExect sorts it by ref.
	/// </summary>
	private List<AssembleParamBase> nowView;

	/// <summary>
	/// Holds the selected item's myId from Init; Back declares a local with the same name and does
	/// not read this field.
	/// </summary>
	private string  beforeId = string.Empty;

	//ユーザーの最大所持キャラ数
	private string userAvatarMax = string.Empty;
	#endregion


	#region[unity関連]
	/// <summary>
	/// Creates the state machine only if none exists yet and parks it in _wait, so StartPanel and
	/// ShutPanel always have a machine to call Goto on.
	/// </summary>
	private void Awake() 
	{
		if (m_StateMachine == null) 
		{
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	
	/// <summary>
	/// Forwards every frame to the state machine while one exists.
	/// </summary>
	private void Update() 
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}
	#endregion



	#region[Panel制御]
	// Panelの動作が開始された際に呼ばれる
	[HideInInspector]
	public override void StartPanel()
	{
		// ステートマシンをPanel開始処理へ
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}



	// Panelの動作が終了する際に呼ばれる
	[HideInInspector]
	public override void ShutPanel()
	{
		// ステートマシンをPanel終了処理へ
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}



	// Panel開始直後に通過するステート
	// フェードアウト待機・Panel終了後の処理
	//-------------------------------
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// A PartyPanalViewData, the type that ViewStatus hands to panels 5 and 4, only restores
		// the highlight; a TeamingData rebuilds everything through Init. Null or any other type
		// skips both branches.
		if(m_ExData != null && m_ExData is PartyPanalViewData)
		{
			myViewData = (PartyPanalViewData)m_ExData;
			ReView();
		}
		else if(m_ExData != null && m_ExData is TeamingData)
		{
			Init((TeamingData)m_ExData);
		}
		// Moving straight back to _wait makes this state run once per panel start.
		_endRady();
		m_StateMachine.Goto(_wait);
	}



	// Panel終了直前に通過するステート
	// フェードアウト待機・Panel終了前の処理
	//-------------------------------
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	#endregion



	#region[初期化]
	/// <summary>
	/// Fills the two header tiles from the slot being edited: nowItems[0] gets the avatar and
	/// nowItems[1] the tank stored at selectItem.myNo. A tile is left empty when its index has no
	/// entry for that id.
	/// </summary>
	public void Init(TeamingData teamingData)
	{
		// Index and util caches are filled only on the first call, keyed on avatarIndex being
		// null; later calls reuse them.
		if(null == avatarIndex)
		{
			//キャッシュ
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			tankIndex = TankAssemblerAPI.TankDatas;

			avatarUtil = AvatarDataUtil.Instance;
			tankUtil = TankDataUtil.Instance;
		}

		myTeamingData = teamingData;
		viewCode = teamingData.viewCode;
		PartyDataItem item = teamingData.selectItem;

		beforeId = item.myId;

		string avatarId;
		string tankId;

		AvatarModelData avatar;
		TankModelData tank;


		// Example: selectItem.myNo 2 with teamMembers[2] = 12345 gives the lookup key "12345"; ids
		// are compared as strings because the indexes are keyed by string.
		long aId = teamingData.teamMembers[item.myNo];
				avatarId = aId.ToString();
		tankId = teamingData.teamTanks[item.myNo].ToString();
		// 選択されたパーティーでの番号からIDを取得する変数を用意
		if (avatarIndex.avatars.ContainsKey(avatarId))
		{
			avatar = avatarIndex.avatars[avatarId];

			nowItems[0].SetData_Avatar(avatar,teamingData.no);
		}
		else
		{
			nowItems[0].SetDataEmpty(0);
		}

		if (tankIndex.tanks.ContainsKey(tankId))
		{
			tank = tankIndex.tanks[tankId];

			nowItems[1].SetData_Tank(tank,teamingData.no);
		}
		else
		{
			nowItems[1].SetDataEmpty(0);
		}


		Init();
	}

	//初期化
	public override void	Init()
	{
		// Resets per-open state, prepares the remove tile and then builds the list through
		// SetViewItems.
		base.Init();

		if(null == grid)
		{
			grid = memberViewArea.GetComponent<UIGrid>();
		}
		isLeaderChange = false;

		// "/max" suffix reused by FilterExect so it does not rebuild the text on each filter.
		userAvatarMax = "/" + Global.param.user.user_detail.character_max.ToString();

		PartyDataItem removeItem = removeItemObj.GetComponent<PartyDataItem>();
		removeItem.SetDataEmpty(0,MemberClick);
		removeItem.SetRemoveMemberItem();

		// The remove tile is hidden only when the slot's avatar is the leader of the matching
		// team, so a leader cannot be taken out. isLeaderChange is set for any matching team,
		// leader or not. Tank mode or an empty slot always shows the tile.
		if(viewCode.Equals(AssembleyUtil.ViewType.Avatar) && !string.IsNullOrEmpty(nowItems[0].myId))
		{
			List<NR_parts_user_team> dataList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
			foreach(NR_parts_user_team data in dataList)
			{
				if(data.no.Equals(myTeamingData.no))
				{
					 removeItemObj.SetActive(!data.leader_user_character_id.Equals(long.Parse(nowItems[0].myId)));
					isLeaderChange = true;
				}
			}
		}
		else
		{
			removeItemObj.SetActive(true);
		}

		//フィルターを初期化
		filterCode = 0;

		//ソート情報を初期化
		if(null != sortData)
		{
			// The object is kept but its codes go back to 0, so SortExect's change check compares
			// against the default sort that SetViewItems applies.
			sortData.SortTypeCode = 0;
			sortData.SortUpBotCode =0;
		}

		SetViewItems();
	}



	/// <summary>
	/// Res the view.
	/// ねこファーストもどき時に、前選択したアバターを表示しておくためのメソッド
	/// </summary>
	private void ReView()
	{

		// Re-highlights a tile that is still shown when the panel reopens; unlike a redraw, this
		// reuses the tiles already on screen.
		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			Dictionary<string, PartyDataItem> itemLabels = usedAvatarItems;
			// Only a tile still held in the used dictionary is refreshed and reselected. Otherwise
			// the id is cleared, which also keeps the buttons disabled below.
			if(null != itemLabels && itemLabels.ContainsKey(myViewData.id))
			{
				AvatarModelData vData = avatarIndex.avatars[myViewData.id];
				itemLabels[myViewData.id].SetData_Avatar(vData);
				itemLabels[myViewData.id].SetToggleSelection(true);
			}
			else
			{
				myViewData.id = string.Empty;
			}
			break;

		case AssembleyUtil.ViewType.Tank:
			Dictionary<string, PartyDataItem> itemLabel = usedTankItems;
			if(null != itemLabel &&  itemLabel.ContainsKey(myViewData.id))
			{
				TankModelData tnkData  = tankIndex.tanks[myViewData.id];
				itemLabel[myViewData.id].SetData_Tank(tnkData);
				itemLabel[myViewData.id].SetToggleSelection(true);
			}
			else
			{
				myViewData.id = string.Empty;
			}
			break;
		}


		//ボタンをONに
		if(!string.IsNullOrEmpty(myViewData.id))
		{
			// ResetViewArea disabled every button, so they are switched back on only once a valid
			// pick is restored.
			foreach(UIButton button in buttons)
			{
				button.isEnabled = true;
			}
		}
	}

	//表示するアイテムアバター情報を正す
	/// <summary>
	/// Sets the view items.
	/// </summary>
	private void SetViewItems()
	{
		// Loads the mode's data source on first use, builds memberList from it and resets the
		// filter and sort labels to their defaults.
		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			//ナンバーを見てリストの数値を設定するのと同一のものか
			if(null == avatarIndex)
			{
				avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			}
			if(null == avatarUtil)
			{
				avatarUtil = AvatarDataUtil.Instance;
				// LoadAllUserData runs only when the util is created here; after Init(TeamingData)
				// avatarUtil is already set, so this load is skipped on that path.
				avatarUtil.LoadAllUserData();
			}
			if(null == usedAvatarItems)
			{
				usedAvatarItems = new Dictionary<string, PartyDataItem>();
				avatarItemsStok = new List<PartyDataItem>();
			}
			memberList = partyUtil.GetParamList(avatarIndex.avatars,false);
			filterButton.isEnabled = true;
			filterLabel.text = PartyDataUtil.AutoFilter.ALL.ToString();
			sortLabel.text = PartyDataUtil.SortType_Avatar.作成順.ToString();
			break;
		case AssembleyUtil.ViewType.Tank:
			if(null == tankIndex)
			{
				tankIndex = TankAssemblerAPI.TankDatas;
			}
			if(null == tankUtil)
			{
				tankUtil = TankDataUtil.Instance;
				tankUtil.LoadAllUserData(null);
			}
			if(null == usedTankItems)
			{
				usedTankItems = new Dictionary<string, PartyDataItem> ();
				tankItemsStok       = new List<PartyDataItem> ();
			}
			memberList = partyUtil.GetParamList(tankIndex.tanks,true);
			filterButton.isEnabled = false;
			filterLabel.text = string.Empty;
			sortLabel.text = PartyDataUtil.SortType_Tank.入手順.ToString();
			break;
		}


		int count 							= memberList.Count;
		pageMax = 0;
		if (0 < count) 
		{
			// pageMax stays 0 for an empty list; otherwise it comes from count divided by
			// MAX_VIEW_DATA, rounded up by CeilToInt.
			pageMax = Mathf.CeilToInt(count/MAX_VIEW_DATA);
		}

		//現在の在庫数 / 最大数表示
		NR_parts_user_detail detail 				= Global.param.user.user_detail;
		int character_max 							= detail.character_max;
		string curText 								= count.ToString() + "/" + character_max.ToString();
		// ViewPartyMemberItems rewrites this label in the same format for avatars.
		numLabel.text 								= curText;

		//ソートデータの保存
		nowView = memberList;

		//デフォルトソートを掛ける
		partyUtil.SortDataItems(ref memberList, 0, 0);
		ResetPage();
		ViewPartyMemberItems(memberList,0);
	}
	#endregion



	//表示処理
	private void ViewPartyMemberItems(List<AssembleParamBase> inData,int fastNo=0)
	{
		// Every tile from the previous draw goes back to its pool first and myViewData.id is
		// cleared, so no earlier selection survives a redraw.
		ResetViewArea();

		NR_parts_user_detail nowUserDetail 									= Global.param.user.user_detail;
		int memberMax = inData.Count;

		//何ページ目を参照しているか
		int vp = 0;
		if (0 < selectPage)
		{
			// vp is the first index of the current page. Example: with selectPage 2 and a
			// MAX_VIEW_DATA of 10, vp is 20, so entries 0–19 are skipped and 20–29 are drawn.
			vp = (int)( selectPage*MAX_VIEW_DATA );
		}

		//実際に表示される数
		int dVCount = 0;
		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			numSprite.spriteName = "charaNumBg";
			// Counts every entry in inData, not only those on this page.
			numLabel.text = memberMax.ToString() + "/" + nowUserDetail.character_max.ToString();
			noneItemLabel.text = string.Empty;


			//表示カウンター
			int hNum = 0;
			for (int i = fastNo; i < memberMax; i++)
			{
				//カウントが現在ページより前の場合
				//処理しない
				if (vp > i)
				{
					continue;
				}

				// ラベルの個数がその配列番号を表示範囲を超えた場合何もしない
				if (hNum >= MAX_VIEW_DATA)
				{
					// The page limit is checked before the CheckMambers skip, so avatars skipped
					// below do not use up a page slot.
					break;
				}
				PartyDataItem item = null;

				//表示中のアバター以外にRIDEしているメンバーのいる場合は表示しない
				if(removeItemObj.activeSelf)
				{
					// While the remove tile is shown, an avatar for which CheckMambers returns 0
					// is left out and not counted.
					if(myTeamingData.CheckMambers(inData[i].id).Equals(0))
					{
						continue;
					}
				}
				hNum ++;
				++dVCount;
				// Pooled tiles were hidden by ResetViewArea, so a reused tile is made visible
				// again; a new instance is created only when the pool is empty.
				if (0 < avatarItemsStok.Count)
				{
					//在庫から使う
					item = avatarItemsStok[0];
					item.VisibleItem(true);
					avatarItemsStok.RemoveAt(0);
				}
				else
				{
					//resourceから再生
					GameObject listObj = (GameObject)Instantiate(partyUtil.AvatarItemResource, partyUtil.POINT_ZEOR, partyUtil.ROTATE_IDENTITY);
					item	= listObj.GetComponent<PartyDataItem>();
				}

				string keyStr = inData[i].id;
				usedAvatarItems[keyStr] = item;

				// ラベルのテキストにキャラの名前を代入
				item.SetData_Avatar(avatarIndex.avatars[keyStr], 0, MemberClick);

				//アイテムの位置を正しい場所にもっていく
				item.transform.parent = memberViewArea;
				item.transform.localScale = avatarUtil.BASE_SIZE;

				//対象の編成表に指定されているユーザーIDのアバターには枠線を付ける			
				if (!string.IsNullOrEmpty(myViewData.id) && item.myId.Equals(myViewData.id))
				{
					item.SetToggleSelection(true);
				}				
				// The leader check comes first; only a non-leader is checked for membership. myNo
				// keeps whichever number was returned, and MemberClick later copies it into
				// selectNo.
				int memberNo = partyUtil.IsLeader(inData[i].id);
				if(0 < memberNo)
				{
					item.SetMembarMark(PartyDataUtil.MemberLabels.leaderMark);
				}
				else
				{
					memberNo = partyUtil.IsMember(inData[i].id); 
					if(0 < memberNo)
					{
						item.SetMembarMark(PartyDataUtil.MemberLabels.subMenberMark);
					}
				}
				item.myNo = memberNo;
			}
			break;

		case AssembleyUtil.ViewType.Tank:
			numSprite.spriteName = "tankNumBg";
			numLabel.text = memberMax.ToString();

			if(0 < memberMax)
			{
				noneItemLabel.text = string.Empty;
			}
			else
			{
				noneItemLabel.text = tankUtil.NONE_TANK_MSG;
			}

			for (int i = fastNo; i < memberMax; i++)
			{
				//カウントが現在ページより前の場合
				//処理しない
				if (vp > i)
				{
					continue;
				}

				// ラベルの個数がその配列番号を表示範囲を超えた場合何もしない
				if (dVCount >= MAX_VIEW_DATA)
				{
					break;
				}
				// Tank mode counts with dVCount alone and has no CheckMambers skip, so every tank
				// in range is drawn.
				++dVCount;

				PartyDataItem item = null;
				if (0 < tankItemsStok.Count)
				{
					item = tankItemsStok[0];
					item.VisibleItem(true);
					tankItemsStok.RemoveAt(0);
				}
				else
				{
					GameObject tankObj = (GameObject)Instantiate(partyUtil.TankItemResource, partyUtil.POINT_ZEOR, partyUtil.ROTATE_IDENTITY);
					item	= tankObj.GetComponent<PartyDataItem>();
				}
				string keyStr = inData[i].id;
				usedTankItems[keyStr] = item;

				// ラベルのテキストにキャラの名前を代入
				item.SetData_Tank(tankIndex.tanks[keyStr], 0, MemberClick);

				//アイテムの位置を正しい場所にもっていく
				item.transform.parent = memberViewArea;
				item.transform.localScale = avatarUtil.BASE_SIZE;

				//対象の編成表に指定されているユーザーIDのアバターには枠線を付ける			
				if (!string.IsNullOrEmpty(myViewData.id) && item.myId.Equals(myViewData.id))
				{
					item.SetToggleSelection(true);
				}
				
				// A tank gets the on-board mark and its myNo only when IsRide returns a positive
				// number.
				int gotOn = partyUtil.IsRide(inData[i].id);
				if(0 < gotOn)
				{
					item.SetMembarMark(PartyDataUtil.MemberLabels.pGetOnMark);
					item.myNo = gotOn;
				}
			}	
			break;
		}



		//アバター一体の時は、メンバーから外すパネルを消す
		if(isLeaderChange && 1>= dVCount)
		{
			DummyGridObj.SetActive(true);
			DummyGridObj.transform.parent = memberViewArea;
		}
		else
		{
			//ステータスリセット時にdVCountの引数で0を使用した時に差分を埋めるため表示のみとする
			if ( 0 >= dVCount )
			{
				DummyGridObj.SetActive(true);
			}
			else
			{
				DummyGridObj.SetActive(false);
			}
			DummyGridObj.transform.parent = memberViewArea;
		}
		// Repositioning runs after all tiles and the dummy are parented, so the grid lays out the
		// final set, and the scroll view then resets its position.
		grid.Reposition();
		scroll.ResetPosition();
	}




	#region[表示領域開放]
	/// <summary>
	/// Hides each shown tile, moves it from its used dictionary into its pool, clears the selection
	/// id and disables every button.
	/// </summary>
	void ResetViewArea()
	{
		dummyToggle.value = true;
		myViewData.id = string.Empty;
		//先にあるのを在庫に戻す
		if(null != usedAvatarItems && 0 < usedAvatarItems.Count)
		{
			// Keys are copied first because entries are removed inside the loop, which would break
			// enumeration of the live Keys collection.
			List<string> keys = new List<string>(usedAvatarItems.Keys);
			for(int i = 0,max = keys.Count; i<max; ++i)
			{
				avatarItemsStok.Add(usedAvatarItems[keys[i]]);
				usedAvatarItems[keys[i]].VisibleItem(false);
				usedAvatarItems.Remove(keys[i]);
			}
		}

		if(null != usedTankItems && 0 < usedTankItems.Count)
		{
			List<string> keys = new List<string>(usedTankItems.Keys);
			for(int i = 0,max = keys.Count; i<max; ++i)
			{
				tankItemsStok.Add(usedTankItems[keys[i]]);
				usedTankItems[keys[i]].VisibleItem(false);
				usedTankItems.Remove(keys[i]);
			}
		}

		// ボタンを全て押下不可にする
		foreach (UIButton b in buttons)
		{
			b.isEnabled = false;
		}
	}
	#endregion



	// メンバー選択時の処理
	public override void MemberClick(PartyDataItem item)
	{
		base.MemberClick(item);
		// selectNo receives the team number stored on the tile by IsLeader, IsMember or IsRide.
		selectNo = item.myNo;
	}



	// メンバーフィルター選択画面を呼び出した時に動く処理
	public void ChangeViewType()
	{
		// The modal gets the current filterCode and reports the choice to FilterExect.
		myModal
			.Open<UIFilterModal>(filterModal)
			.Args(filterCode)
			.Callback(FilterExect);
	}



	//フィルターの実行
	private void FilterExect(int inFilterCode)
	{
		//変更判定
		if(filterCode.Equals(inFilterCode))
		{
			// Choosing the filter that is already active redraws nothing.
			return;
		}
		filterCode = inFilterCode;

		// Filtering starts from memberList rather than nowView, so a new filter does not narrow
		// the previous filtered result.
		nowView = partyUtil.FilerDataItems(memberList,filterCode);

		int count 						= nowView.Count;
		pageMax = 0;
		if (0 < count) 
		{
			pageMax = Mathf.CeilToInt(count/MAX_VIEW_DATA);
		}

		numLabel.text = count.ToString() + userAvatarMax;
		// The label shows the AutoFilter enum name for the numeric code.
		filterLabel.text = ((PartyDataUtil.AutoFilter)filterCode).ToString();

		dummyToggle.value = true;
		myViewData.id = string.Empty;

		ResetPage();
		ViewPartyMemberItems(nowView,0);
	}



	// メンバーソート選択画面を呼び出した時に動く処理
	public void ChangeSortType()
	{
		if(null == sortData)
		{
			// Created on first use and kept across openings; Init resets its codes.
			sortData = new SortData();
		}
		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			myModal
				.Open<UIAvatarSortModal>(avatarSortModal)
				.Args(sortData)
				.Callback(SortExect);
			break;
		case AssembleyUtil.ViewType.Tank:
			myModal
				.Open<UITankSortModal>(tankSortModal)
				.Args(sortData)
				.Callback(SortExect);
			break;
		}
	}


	//ソートの実行
	private void SortExect(SortData inData)
	{
		//変更判定
		if(sortData.SortTypeCode.Equals(inData.SortTypeCode)
		   && sortData.SortUpBotCode.Equals(inData.SortUpBotCode))
		{
			// Nothing is redrawn when both the sort type and the direction are unchanged.
			return;
		}

		sortData = inData;


		// Sorting nowView keeps the current filter applied.
		partyUtil.SortDataItems(ref nowView,sortData.SortTypeCode,sortData.SortUpBotCode);

		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			sortLabel.text = ((PartyDataUtil.SortType_Avatar)sortData.SortTypeCode).ToString();
			break;
		case AssembleyUtil.ViewType.Tank:
			sortLabel.text = ((PartyDataUtil.SortType_Tank)sortData.SortTypeCode).ToString();
			break;
		}

		dummyToggle.value = true;
		myViewData.id = string.Empty;

		ResetPage();
		ViewPartyMemberItems(nowView,0);
	}



	#region[ページング対応メソッド]
	// 次ページへ
	public override void NextPage()
	{
		base.NextPage();

		// Redraws from index 0; the page offset comes from selectPage through vp.
		ViewPartyMemberItems(nowView,0);
	}


	// 前ページへ
	public override void PrevPage()
	{
		base.PrevPage();

		// selectPage is also passed as fastNo, so the loop starts at that index before vp skips
		// the rest of the earlier entries.
		ViewPartyMemberItems(nowView,selectPage);
	}

	#endregion

	#region[ステータス表示メソッド]
	/// <summary>
	/// Does nothing without a pick; otherwise hands myViewData to panel 5 for avatars or panel 4
	/// for tanks.
	/// </summary>
	public void ViewStatus()
	{
		//装着中のメンバーを特定するメソッド
		if(string.IsNullOrEmpty(myViewData.id))
		{
			return;
		}


		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			ML_UIPanelBase panel = m_PanelManager.GetPanel(5);
			panel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex(5);
			break;
		case AssembleyUtil.ViewType.Tank:
			panel = m_PanelManager.GetPanel(4);
			panel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex(4);
			break;
		}
	}
	#endregion


	public void Change()
	{
		// Only the header tile changes here; myTeamingData is not touched until Back.
		long returnLid = 0;

		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			if(string.IsNullOrEmpty(myViewData.id))
			{
				nowItems[0].SetDataEmpty(0);
			}
			else
			{
				long.TryParse(myViewData.id,out returnLid);
				nowItems[0].SetData_Avatar(avatarIndex.avatars[myViewData.id],0);
			}
			break;
		case AssembleyUtil.ViewType.Tank:
			if(string.IsNullOrEmpty(myViewData.id))
			{
				nowItems[1].SetDataEmpty(0);
			}
			else
			{
				long.TryParse(myViewData.id,out returnLid);
				nowItems[1].SetData_Tank(tankIndex.tanks[myViewData.id],0);
			}
			break;
		}
	}



	//キャラベースへ戻る
	public void Back()
	{	
		// An empty or non-numeric myId leaves beforeLongId at 0 after TryParse.
		string beforeId = string.Empty;
		long beforeLongId = 0;
		//AssembleyUtil.ViewType.AvatarそれぞれでmyTeamingDataの値を更新する
		switch(viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			beforeId = nowItems[0].myId;
			long.TryParse(beforeId,out beforeLongId);
			//前回選択したものと同一だったら
			if(beforeLongId.Equals(myTeamingData.teamMembers[myTeamingData.selectItem.myNo]))
			{
				// An unchanged pick goes straight back to panel 10 without saving.
				ViewMakeUi();
				return;
			}

			//変更の同一キャラの存在チェック
			int avatarNum = myTeamingData.CheckMambers(beforeLongId);
			// If the picked avatar already sits in another slot, that slot and its tank are
			// cleared so the avatar appears only once. Example: editing slot 1 with avatar 555
			// already in slot 3 empties slot 3 and puts 555 in slot 1.
			if(0 <= avatarNum)
			{
				myTeamingData.teamMembers[avatarNum] = 0;
				myTeamingData.teamTanks[avatarNum] = 0;
			}

			if(string.IsNullOrEmpty(nowItems[0].myId))
			{
				myTeamingData.teamMembers[myTeamingData.selectItem.myNo] = 0;
				myTeamingData.teamTanks[myTeamingData.selectItem.myNo] = 0;
			}
			else
			{
				myTeamingData.teamMembers[myTeamingData.selectItem.myNo] = beforeLongId;
				// An avatar whose myJob is 210 or higher also gets its slot's tank cleared.
				if(nowItems[0].myJob >= 210)
				{
					myTeamingData.teamTanks[myTeamingData.selectItem.myNo] = 0;
				}
			}

			// Input stays blocked and the loading view stays shown until UpdateDB calls
			// endCollback, which is assigned before the call so it is in place when the callback
			// fires.
			InteractionBlocker.Start();
			MLLoading.Show(false);
			myTeamingData.endCollback = () =>
			{
				InteractionBlocker.End();
				MLLoading.Hide(false);
				ViewMakeUi();
			};
			myTeamingData.UpdateDB(Global.param.user.GetUserMainTeam().user_team_id.Equals(myTeamingData.id));//本当は編成に使えるのはメインパーティだけだが、サブパーティだけセットしている人に配慮
			break;
		case AssembleyUtil.ViewType.Tank:
			beforeId = nowItems[1].myId;
			long.TryParse(beforeId,out beforeLongId);
			//前回選択したものと同一だったら
			if(beforeLongId.Equals(myTeamingData.teamTanks[myTeamingData.selectItem.myNo]))
			{
				ViewMakeUi();
				return;
			}


			//変更の同一キャラの存在チェック
			int tankNum = myTeamingData.CheckTanks(beforeLongId);
			// Only the tank in the duplicate slot is cleared; avatars are left as they are.
			if(0 <= tankNum)
			{
				myTeamingData.teamTanks[tankNum] = 0;
			}

			if(string.IsNullOrEmpty(nowItems[1].myId))
			{
				myTeamingData.teamTanks[myTeamingData.selectItem.myNo] = 0;
			}
			else
			{
				myTeamingData.teamTanks[myTeamingData.selectItem.myNo] = beforeLongId;
			}

			InteractionBlocker.Start();
			MLLoading.Show(false);
			myTeamingData.endCollback = () =>
			{
				InteractionBlocker.End();
				MLLoading.Hide(false);
				ViewMakeUi();
			};
			myTeamingData.UpdateDB(false);
			break;
		}
	}


	/// <summary>
	/// Hands myTeamingData to panel 10, returns all tiles to the pools and switches to that panel.
	/// </summary>
	private void ViewMakeUi()
	{
		ML_UIPanelBase makePanel = m_PanelManager.GetPanel(10);
		makePanel.m_ExData = myTeamingData;
		ResetViewArea();
		
		m_PanelManager.PanelChangeByIndex(10, false);
	}



	// 各画面から呼び出しが入るリストの表示を全部消去する処理
	public void DestroyPartyChange()
	{
		// After ResetViewArea every list tile sits in a pool, so destroying the pool contents
		// removes them all; the collections are then nulled so SetViewItems creates fresh ones.
		ResetViewArea();
		//すべての操作オブジェクトを除く
		if(null != avatarItemsStok && 0<avatarItemsStok.Count)
		{
			for(int i = avatarItemsStok.Count-1; 0<=i ; --i)
			{
				Destroy(avatarItemsStok[i].transform.gameObject);
			}
		}
		if(null != tankItemsStok && 0<tankItemsStok.Count)
		{
			for(int i = tankItemsStok.Count-1; 0<=i ; --i)
			{
				Destroy(tankItemsStok[i].transform.gameObject);
			}
		}
		if(null != avatarItemsStok)
		{
			avatarItemsStok.Clear();
		}
		avatarItemsStok = null;
		if(null != tankItemsStok)
		{
			tankItemsStok.Clear();
		}
		tankItemsStok = null;
		if(null != usedAvatarItems)
		{
			usedAvatarItems.Clear();
		}
		usedAvatarItems = null;
		if(null != usedTankItems)
		{
			usedTankItems.Clear();
		}
		usedTankItems = null;
		partyUtil = null;

		memberList = null;
		ViewListObject = null;
	}
}
