/*
 * Panel that lists the user's avatars in pages so one can be chosen and deleted. Init builds
 * memberList from the avatar index, and nowView holds the filtered and sorted list that paging,
 * sorting and deletion draw. ViewPartyMemberItems draws one page by taking item objects from
 * avatarItemsStok or instantiating new ones, after ResetViewArea has moved every shown item back
 * to the stock. Each created item therefore sits either in usedAvatarItems (shown) or in
 * avatarItemsStok (hidden). Deletion sends a request, replaces the cached user data from the
 * response, and rebuilds the list with the current filter and sort.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

using EMListPanelIndex = PartyViewUiBase.EMListPanelIndex;

public class CharacterDalete : CharacterListBase {

	public Transform memberViewArea;

	public UILabel numLabel;
	public UILabel filterLabel;
	public UILabel sortLabel;

	public UIButton filterButton;

	public GameObject noCharalabel;

	public UIModal filterModal;
	public UIModal avatarSortModal;
	public UIModal charaDeleteModal;
	public UIScrollView scroll;

	private UIGrid grid;

	public GameObject DummyGridObj;
	
	// 使っていない時にオブジェクトの置き場所
	private List<PartyDataItem> avatarItemsStok;
	//　使っているメンバーのデータを置いておく。
	private Dictionary<string, PartyDataItem> usedAvatarItems;
	
	public NR_parts_user_team[] partyList;

	//AvatarAssemblerAPI.AvatarDatasの使いやすいようにしたもの
	private List<AssembleParamBase> memberList;

	//入ってるアバター全般
	AvatarDataIndex avatarIndex;
	AvatarDataUtil avatarUtil;

	/// <summary>
	/// Request object created on the first confirmed deletion and reused for later ones.
	/// </summary>
	NReq_organizechar_delete_character nNReq_organizechar_delete_character;

	private List<GameObject> ViewListObject;

	/// <summary>
	/// Filter code chosen in the filter modal; Init resets it to 0, which it labels as
	/// AutoFilter.ALL.
	/// </summary>
	private int filterCode;
	/// <summary>
	/// Created by the first ChangeSortType call; while it is null, Delete falls back to sort code
	/// 0.
	/// </summary>
	private SortData sortData;

	// 表示中のメンバー
	private List<AssembleParamBase> nowView;

	#region Unity関数

	/// <summary>
	/// Starts in the idle _wait state; StartPanel and ShutPanel switch to their one-shot handlers,
	/// which go back to _wait.
	/// </summary>
	void Awake(){
		//　ステートマシンを初期化
		if( m_StateMachine == null){
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto( _wait);
	}

	void Update(){
		if( m_StateMachine!=null){
			m_StateMachine.Update();
		}
	}
	#endregion

	[HideInInspector]
	public override void StartPanel ()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel ();
	}
	[HideInInspector]
	public override void ShutPanel ()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel ();
	}

	/// <summary>
	/// With PartyPanalViewData as extra data, the existing list is kept and only the selection is
	/// restored; any other or missing extra data rebuilds everything through Init.
	/// </summary>
	protected void _beforeShowPanel( bool i_bFirst){
		//　もし新規で作っているなら、myViewData.id右ある。
		if (m_ExData != null && m_ExData is PartyPanalViewData) {
			myViewData = (PartyPanalViewData)m_ExData;
			ReView();
		} else {
			Init();
		}
		_endRady();
		m_StateMachine.Goto( _wait);
	}
	protected void _beforeShutPanel( bool i_bFirst){
		_endRady();
		m_StateMachine.Goto( _wait);
	}

	/// <summary>
	/// 初期化。何度も呼ばないように
	/// </summary>
	public override void Init(){
		base.Init();

		// Cached references are filled only when null, so repeated calls reuse the grid, team
		// list, avatar index and item pools, while the member list, labels, filter, sort codes and
		// page are reset on every call.
		if( null == grid) {
			grid = memberViewArea.GetComponent<UIGrid>();
		}

		if( partyList == null) {
			partyList = Global.param.user.user_team_list.Values.ToArray();
		}

		if( null == avatarIndex) {	// ユーザーのアバターデータを取得
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;	
		}
		if( null == avatarUtil) {
			avatarUtil = AvatarDataUtil.Instance;		// 手持ちのアバター一覧データ保持用
			avatarUtil.LoadAllUserData();
		}
		if (null == usedAvatarItems) {
			usedAvatarItems = new Dictionary<string, PartyDataItem> ();
			avatarItemsStok = new List<PartyDataItem> ();
		}

		memberList = partyUtil.GetParamList( avatarIndex.avatars, false);

		filterButton.isEnabled = true;
		sortLabel.text = PartyDataUtil.SortType_Avatar.作成順.ToString();

		// This total includes leaders, although ViewPartyMemberItems skips them when drawing.
		int allAvatarNo = memberList.Count;
		pageMax = 0;
		if( 0 < allAvatarNo) {
			pageMax = Mathf.CeilToInt( (allAvatarNo) / MAX_VIEW_DATA);
		}
	
		NR_parts_user_detail ud = Global.param.user.user_detail;
		int maxAvatarNum = ud.character_max;
		// For example, 25 avatars with a limit of 50 shows 25/50.
		string numText = allAvatarNo.ToString() + "/" + maxAvatarNum.ToString();
		numLabel.text = numText;

		nowView = memberList;
		// デフォルトのソートでソートしておく
		partyUtil.SortDataItems( ref memberList, 0);

		filterLabel.text = PartyDataUtil.AutoFilter.ALL.ToString();
		filterCode = 0;
		// Sort codes go back to 0 so the next sort modal starts from the default; the object
		// itself is kept.
		if( null != sortData) {
			sortData.SortTypeCode = 0;
			sortData.SortUpBotCode = 0;
		}

		ResetPage();
		ViewPartyMemberItems( memberList);
	}

	/// <summary>
	/// Keeps the selection only if its item is among those shown now: the item is refreshed from
	/// the avatar index and its toggle pressed. Otherwise the selection is cleared, and the action
	/// buttons are enabled only when a selection remains.
	/// </summary>
	private void ReView() {
		if (null != usedAvatarItems && usedAvatarItems.ContainsKey(myViewData.id)) {
			AvatarModelData aviData = avatarIndex.avatars [myViewData.id];
			usedAvatarItems[myViewData.id].SetData_Avatar(aviData, 0);
			usedAvatarItems[myViewData.id].SetToggleSelection(true);	// トグルを押し下げ状態に
		} else {
			myViewData.id = string.Empty;
		}
		if( ! string.IsNullOrEmpty( myViewData.id)) {
			foreach( var button in buttons) {
				button.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// オブジェクトの表示
	/// </summary>
	private void ViewPartyMemberItems( List<AssembleParamBase> inData, int fastNo = 0){
		// Returns every shown item to the stock first, so usedAvatarItems ends up holding only
		// this page's items.
		ResetViewArea();

		int limitNo = inData.Count;
		int fromNo = 0;
		if( 0 < selectPage){
			// The page start is counted in list positions, leaders included: with a MAX_VIEW_DATA
			// of 20 and selectPage 2, positions 0 to 39 are skipped.
			fromNo = (int)( selectPage * MAX_VIEW_DATA);
		}
		//　表示数
		int viewCnt = 0;
		// 番号
		int dataNum = fastNo;
		for( ;dataNum < limitNo;dataNum++) {
			if( fromNo > dataNum) {
				continue;	// 最初のデータまでは進める。
			}
			if( viewCnt >= MAX_VIEW_DATA) {
				break;	// MAX_VIEW_DATAまで増やす。
			}
			// Leaders are skipped after the viewCnt check and are not counted, so one page can
			// span more than MAX_VIEW_DATA list positions.
			if( 0 < partyUtil.IsLeader( inData[ dataNum].id)) {
				continue;	// リーダーならスキップ。
			}
			viewCnt++;	// データの出力数を数える。
			string id = inData[ dataNum].id;

			PartyDataItem viewObj;	// 元クラスとして扱う
			if( 0 < avatarItemsStok.Count) {	// ストックしてるオブジェクトを取得
				viewObj = avatarItemsStok[ 0];
				viewObj.VisibleItem( true);
				avatarItemsStok.RemoveAt( 0);
			} else {	// 足りなければ作る
				GameObject obj = (GameObject)Instantiate( partyUtil.AvatarItemResource, partyUtil.POINT_ZEOR, partyUtil.ROTATE_IDENTITY);
				viewObj = obj.GetComponent<PartyDataItem>();
				// Only newly made items get the click listener here; pooled items keep the one set
				// when they were created.
				viewObj.clickListner = this.MemberClick;
			}
			// Keyed by avatar id, which ReView uses to find the selected item again.
			usedAvatarItems[ id] = viewObj;// 使用状況のリストに保存しておく
			// データの更新
			viewObj.SetData_Avatar( avatarIndex.avatars[ id], 0);
			// Parenting under memberViewArea puts the item into the grid that Reposition lays out
			// below.
			viewObj.transform.parent = memberViewArea;	// scrollViewの枠内に配置
			viewObj.transform.localScale = partyUtil.BASE_SIZE;
		}

		// With one item or none, the placeholder object is added to the grid; otherwise it is
		// moved out to the grid's parent.
		if( 1 >= viewCnt) {
			DummyGridObj.SetActive( true);
			DummyGridObj.transform.parent = memberViewArea;	// gridに加える
		} else {
			DummyGridObj.SetActive( false);
			DummyGridObj.transform.parent = memberViewArea.parent;	// gridから外す
		}

		// 表示位置の調整
		grid.Reposition();
		scroll.ResetPosition();

		// The empty-list label follows the number of items actually shown on this page.
		noCharalabel.SetActive( 0 >= usedAvatarItems.Count);

		NR_parts_user_detail du = Global.param.user.user_detail;
		// Unlike Init, this count uses the list passed in, so after filtering it shows the
		// filtered total.
		numLabel.text = limitNo.ToString() + "/" + du.character_max.ToString();
	}

	//　左の個体表示エリアをクリア
	private void ResetViewArea() {
		dummyToggle.value = true;	// GridLayoutが反応しないトグルで非選択状態に戻す。
		myViewData.id = string.Empty;
		if( null != usedAvatarItems && 0 < usedAvatarItems.Count) {
			//　ストックデータを直接触るとバグを起こすようなので、リストを介す。
			List<string> allKey = new List<string>( usedAvatarItems.Keys);
			int allListNo = allKey.Count;
			// Each item goes to the stock before its entry is removed. Removal works through the
			// copied keys, because removing from a dictionary while enumerating it throws.
			for( int i = 0; i < allListNo; i++) {
				avatarItemsStok.Add (usedAvatarItems[ allKey[i]]);
				usedAvatarItems[ allKey[ i]].SetToggleSelection( false);// 先に使っているトグルを解除しておく
			usedAvatarItems[ allKey[i]].VisibleItem( false);
				usedAvatarItems.Remove( allKey[ i]);
			}
		}
		foreach( var button in buttons) {		// ボタンを無効化する。
			button.isEnabled = false;
		}
	}

	/// <summary>
	/// Clears the page and the selection before switching to the avatar top panel.
	/// </summary>
	public void Back(){
		ResetViewArea();
		m_PanelManager.PanelChangeByIndex( (int)EMListPanelIndex.LISTPANEL_AVATAR_TOP, false);
	}

	public void ChangeViewType() {
		// The modal returns the chosen filter code; picking the current code changes nothing.
		myModal.Open<UIFilterModal>(filterModal)
				.Args(filterCode)
				.Callback((int e) => {
					if( filterCode.Equals ( e) ) {return;}
					filterCode = e;
					// Filtering starts from the full memberList, not from the current view.
					nowView = partyUtil.FilerDataItems(memberList, filterCode);

					int allAvatarNo = nowView.Count;
					pageMax = 0;
					if( 0 < allAvatarNo) {
						pageMax = Mathf.CeilToInt( (allAvatarNo) / MAX_VIEW_DATA);
					}
					numLabel.text = allAvatarNo.ToString() + "/" + Global.param.user.user_detail.character_max;

					filterLabel.text = ((PartyDataUtil.AutoFilter)filterCode).ToString();

					// 表示系数を再表示させる
					dummyToggle.value = true;	// GridLayoutが反応しないトグルで非選択状態に戻す。
					myViewData.id = string.Empty;
					ResetPage();
					ViewPartyMemberItems( nowView);
				});
	}

	public void ChangeSortType() {
		if( null == sortData) {
			sortData = new SortData();
		}
		myModal.Open<UIAvatarSortModal>(avatarSortModal)
				.Args(sortData)
				.Callback((SortData e) => {
					if( sortData.SortTypeCode.Equals ( e.SortTypeCode) 
							&& sortData.SortUpBotCode.Equals( e.SortUpBotCode) ) {return;}
					sortData = e;
					// Sorts the current filtered view, so the filter stays applied.
					partyUtil.SortDataItems( ref nowView, sortData.SortTypeCode, sortData.SortUpBotCode);
					sortLabel.text = ((PartyDataUtil.SortType_Avatar)sortData.SortTypeCode).ToString();
					// 表示系数を再表示させる
					dummyToggle.value = true;	// GridLayoutが反応しないトグルで非選択状態に戻す。
					myViewData.id = string.Empty;
					ResetPage();
					ViewPartyMemberItems( nowView);
				});
	}

	/// <summary>
	/// 次のページ(MAX_OBJを超える)
	/// </summary>
	public override void NextPage() {
		// The base call moves selectPage; the page is then redrawn from the same nowView.
		base.NextPage();
		ViewPartyMemberItems( nowView);
	}
	/// <summary>
	/// 前のページへ戻る。
	/// </summary>
	public override void PrevPage() {
		base.PrevPage();
		ViewPartyMemberItems( nowView, selectPage);
	}
	
	public void ViewStatus(){
		// Hands the current selection to the status panel as its extra data before switching to
		// it.
		ML_UIPanelBase PPBase = m_PanelManager.GetPanel((int)EMListPanelIndex.LISTPANEL_AVATAR_STATUS);
		PPBase.m_ExData = myViewData;
		m_PanelManager.PanelChangeByIndex( (int)EMListPanelIndex.LISTPANEL_AVATAR_STATUS, false);
	}

	public void Delete() {
		// Nothing is deleted without a selected avatar.
		if (string.IsNullOrEmpty (myViewData.id)) {
			return;
		}
		myModal.Open<UICharaDeleteModal>(charaDeleteModal)
			.Args(myViewData.id)
			.Callback((string e) =>
			{
				// An empty string from the modal stops here; otherwise it holds the avatar id to
				// delete.
				if (string.IsNullOrEmpty(e))
				{
					return;
				}
				if (null == nNReq_organizechar_delete_character)
				{
					nNReq_organizechar_delete_character = new NReq_organizechar_delete_character();
				}
				long avaterId = 0;
				// The id must parse as a long for the request to be sent; otherwise the
				// confirmation ends with no effect.
				if (long.TryParse(e, out avaterId))
				{
					// Input stays blocked and loading stays visible until the response arrives,
					// where both are ended before any other handling.
					InteractionBlocker.Start();
					MLLoading.Show(false);
					nNReq_organizechar_delete_character.start(avaterId, (NReq_organizechar_delete_character.ResponseData d_e) =>
					{
						InteractionBlocker.End();
						MLLoading.Hide();
						// When the check reports an error, the cached user data and the shown list
						// are left as they were.
						if (ErrorCheck.ResponceErrorCheck(d_e.header,true)){
							return;
						}
						// Character, parameter and skill lists are cleared and refilled from the
						// response; the team list is set without clearing first.
						Global.param.user.user_character_list.Clear();
						Global.param.user.SetUserCharacterList(d_e.user_character, true);
						Global.param.user.user_character_param_list.Clear();
						Global.param.user.SetUserCharacterParamList(d_e.user_character_param, true);
						Global.param.user.user_character_skill_list.Clear();
						Global.param.user.SetUserCharacterSkillList(d_e.user_character_skill, true);
						Global.param.user.SetUserTeamList(d_e.user_team, true);
						// データ更新
						avatarIndex.DeleteData( e);
						// After a deletion the list is rebuilt and the current filter and sort
						// are applied again before it is shown.
						memberList = partyUtil.GetParamList( avatarIndex.avatars, false);
						nowView = partyUtil.FilerDataItems(memberList, filterCode);
						if( null != sortData) {
							partyUtil.SortDataItems( ref nowView, sortData.SortTypeCode, sortData.SortUpBotCode);
						} else {
							partyUtil.SortDataItems( ref nowView, 0);
						}
						// The page count is recomputed from the new view before the page is reset
						// and redrawn.
						pageMax = 0;
						if( 0 < nowView.Count) {
							pageMax = Mathf.CeilToInt( (nowView.Count) / MAX_VIEW_DATA);
						}
						ResetPage();
						ViewPartyMemberItems( nowView);
					});
				}
			});
	}

	override public void MemberClick( PartyDataItem item) {
		base.MemberClick( item);
	
	}

	/// <summary>
	/// DestroyPartyChange() 
	/// パーティー編成画面の作り方を変更するときに使う
	/// ここで作った物関連は全部破棄しないといけない。
	/// </summary>
	override public void DestroyPartyChange() {
		ResetViewArea();	// 使用中のオブジェクトをストックに戻して非表示にしておく
		// After ResetViewArea every created item is in the stock, so destroying the stock removes
		// all of them.
		if( null != avatarItemsStok && 0 < avatarItemsStok.Count) {
			int allObjNo = avatarItemsStok.Count;
			for( int objNum = 0; objNum < allObjNo; objNum++) {
				GameObject.Destroy( avatarItemsStok[ objNum].transform.gameObject);
			}
		}
		avatarItemsStok.Clear();
		// The pools become null here; Init recreates both when usedAvatarItems is null.
		avatarItemsStok = null;

		usedAvatarItems.Clear();
		usedAvatarItems = null;

		partyUtil = null;

		memberList = null;

		partyList = null;

		ViewListObject = null;
	}
}
