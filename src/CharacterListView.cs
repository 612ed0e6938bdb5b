/*
 * Shows the user's avatars or tanks in a paged grid of reusable PartyDataItem views and opens
 * detail panels for the selected entry. A SimpleStateMachine sits in _wait; StartPanel and
 * ShutPanel jump to setup states that return to _wait. viewCode selects avatars or tanks:
 * SetViewItems builds memberList, and ViewPartyMemberItems draws one page from the list it is
 * given. ResetViewArea hides every shown view and moves it from the used dictionaries into the
 * Stok lists, and drawing reuses those before instantiating new ones. Filter and sort modals call
 * back to replace nowView and redraw from the first page, while myViewData.id holds the selection
 * handed to other panels through m_ExData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterListView : CharacterListBase {

	/// <summary>
	/// Hides the base member of the same name; item views are parented here, and it also carries
	/// the UIGrid.
	/// </summary>
	public new Transform				memberViewArea;			// Viewの親となるトランスフォーム

	public UILabel						numLabel;
	public UISprite						numSprite;
	public UILabel						filterLabel;
	public UILabel						sortLabel;
	public UILabel						noneItemLabel;

	public UIToggle						avataerButtonToggle;
	public UIButton						filterButton;

	public UIModal						 filterModal;
	public UIModal						 avatarSortModal;
	public UIModal						 tankSortModal;
	
	public UIScrollView					scroll;
	/// <summary>
	/// Fetched from memberViewArea on the first Init.
	/// </summary>
	UIGrid 								grid;
	/// <summary>
	/// Placed inside the grid only when a page shows at most one item, and moved to the grid's
	/// parent otherwise.
	/// </summary>
	public GameObject					DummyGridObj;

	/// <summary>
	/// Pools of hidden item views, waiting to be reused by ViewPartyMemberItems.
	/// </summary>
	private List<PartyDataItem> avatarItemsStok;
	private List<PartyDataItem> tankItemsStok;

	/// <summary>
	/// Views currently shown, keyed by member id; ResetViewArea moves them back to the pools.
	/// </summary>
	private Dictionary<string,PartyDataItem> usedAvatarItems;
	private Dictionary<string,PartyDataItem> usedTankItems;

	private AssembleyUtil.ViewType viewCode;
	private List<AssembleParamBase>	memberList;
	private TankDataIndex tankIndex;
	private AvatarDataIndex avatarIndex;
	private AvatarDataUtil avatarUtil;
	private TankDataUtil tankUtil;
	private List<GameObject> ViewListObject;

	private int filterCode;
	private SortData sortData;
	/// <summary>
	/// "/" plus the user's character_max, appended to counts after filtering.
	/// </summary>
	private string userAvatarMax = string.Empty;

	/// <summary>
	/// The list that paging, filtering and sorting redraw from.
	/// </summary>
	private List<AssembleParamBase>	nowView;

	//=================================================================================
	//コンポーネント処理・ステートマシン関連
	//=================================================================================
	void Awake()
	{
		if (m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		// The machine idles in _wait until a panel transition jumps it elsewhere.
		m_StateMachine.Goto(this._wait);
	}
	
	void Update()
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}

	[HideInInspector]	// UIボタンのイベント通知から呼び出すのでボタン一覧からは非表示にする.
	public override void StartPanel()
	{
		// The state is switched before the base show logic runs.
		m_StateMachine.Goto(this._beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]	// UIボタンのイベント通知から呼び出すのでボタン一覧からは非表示にする.
	public override void ShutPanel()
	{
		m_StateMachine.Goto(this._beforeShutPanel);
		base.ShutPanel();
	}

	// 画面表示前の処理.
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// View data handed over by another panel keeps the current list and refreshes only the
		// selected item; without it, the whole list is rebuilt.
		if ( m_ExData != null && m_ExData is PartyPanalViewData ) {
			this.myViewData = (PartyPanalViewData)m_ExData;
			this.ReView ();
		} else {
			this.Init ();
		}

		this._endRady ();
		this.m_StateMachine.Goto( this._wait );
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady ();
		this.m_StateMachine.Goto( this._wait );
	}
	//=================================================================================

	public override void Init()
	{
		base.Init ();

		if (null == this.grid)
		{
			this.grid = this.memberViewArea.GetComponent<UIGrid>();
		}

		// Stored for the filtered counts in FilterExect.
		this.userAvatarMax = "/" + Global.param.user.user_detail.character_max.ToString();
		this.avataerButtonToggle.value = true;
		this.viewCode = AssembleyUtil.ViewType.Avatar;
		this.SetViewItems ();
	}

	/// <summary>
	/// Refreshes the selected entry's view from the index and reselects it. If the id is not among
	/// the shown views, the selection is cleared. The action buttons are enabled only when a
	/// selection survives.
	/// </summary>
	private void ReView()
	{
		Dictionary<string,PartyDataItem>	usePartyData;

		switch(this.viewCode){
		case AssembleyUtil.ViewType.Avatar :
			usePartyData = this.usedAvatarItems;
			if ( null != usePartyData && usePartyData.ContainsKey( this.myViewData.id ) ) {
				AvatarModelData avatarData = this.avatarIndex.avatars[ this.myViewData.id ];
				usePartyData[ this.myViewData.id ].SetData_Avatar( avatarData, 0, null );
				usePartyData[ this.myViewData.id ].SetToggleSelection( true );
			} else {
				this.myViewData.id = String.Empty;
			}
			break;

		case AssembleyUtil.ViewType.Tank :
			usePartyData = this.usedTankItems;
			if ( null != usePartyData && usePartyData.ContainsKey( this.myViewData.id ) ) {
				TankModelData tankData = this.tankIndex.tanks[ this.myViewData.id ];
				usePartyData[ this.myViewData.id ].SetData_Tank( tankData, 0, null );
				usePartyData[ this.myViewData.id ].SetToggleSelection( true );
			} else {
				this.myViewData.id = String.Empty;
			}
			break;
		}

        if ( String.IsNullOrEmpty( this.myViewData.id ) == false ) {
            Array.ForEach(
                this.buttons,
                (item) => { item.isEnabled = true; }
            );
		}
    }

    private void SetViewItems()
	{
		// Per view type, it creates the index, util and pools on first use, takes the full member
		// list, and sets the filter button and default labels.
		switch(this.viewCode){
		case AssembleyUtil.ViewType.Avatar :
			if (null == this.avatarIndex) {
				this.avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			}
			if (this.avatarUtil == null) {
				this.avatarUtil = AvatarDataUtil.Instance;
				this.avatarUtil.LoadAllUserData();
			}
			if( null == this.usedAvatarItems) {
				this.usedAvatarItems = new Dictionary<string, PartyDataItem> ();
				this.avatarItemsStok = new List<PartyDataItem> ();
			}
			
			this.memberList = this.partyUtil.GetParamList( this.avatarIndex.avatars, false );
			this.filterButton.isEnabled = true;
			this.sortLabel.text = PartyDataUtil.SortType_Avatar.作成順.ToString();
			this.filterLabel.text = PartyDataUtil.AutoFilter.ALL.ToString();
			break;
			
		case AssembleyUtil.ViewType.Tank :
			if (null == this.tankIndex) {
				this.tankIndex = TankAssemblerAPI.TankDatas;
			}
			if (this.tankUtil == null) {
				this.tankUtil = TankDataUtil.Instance;
				this.tankUtil.LoadAllUserData( null );
			}
			if( null == this.usedTankItems) {
				this.usedTankItems = new Dictionary<string, PartyDataItem> ();
				this.tankItemsStok = new List<PartyDataItem> ();
			}
			
			this.memberList = this.partyUtil.GetParamList( this.tankIndex.tanks, false );
			this.filterButton.isEnabled = false;
			this.sortLabel.text = PartyDataUtil.SortType_Tank.入手順.ToString();
			this.filterLabel.text = String.Empty;
			break;
		}

		// The page count rounds up; for example, 25 members with MAX_VIEW_DATA of 10 give
		// CeilToInt(2.5) = 3, and no members leave pageMax at 0.
		int totalCount = memberList.Count;
		pageMax = 0;
		if (0 < totalCount)
		{
			pageMax =Mathf.CeilToInt(((float)totalCount / MAX_VIEW_DATA));
		}

		NR_parts_user_detail userDetail = Global.param.user.user_detail;
		int maxCnt = userDetail.character_max;
		string numStr = totalCount.ToString() + "/" + maxCnt.ToString();
		this.numLabel.text = numStr;
		
		this.nowView = this.memberList;
		this.partyUtil.SortDataItems (ref this.memberList, (int)PartyDataUtil.SortType_Avatar.作成順, (int)PartyDataUtil.SortType_UpBot.昇順);
		// The page is reset before drawing, so the list starts at its first page.
		this.ResetPage ();
		this.ViewPartyMemberItems (this.memberList);
	}

	private void ViewPartyMemberItems(List<AssembleParamBase> inData, int fastNo = 0)
	{
		// Every shown view is returned to the pools first, so the page is drawn fresh.
		this.ResetViewArea ();

		NR_parts_user_detail userDetail = Global.param.user.user_detail;
		int pageTotalCnt = inData.Count;		// ページ総データ数
		int startCnt = 0;
		// The first index shown is selectPage times MAX_VIEW_DATA; for example, page 2 with 10 per
		// page starts at index 20 and stops after index 29.
		if (0 < selectPage)
		{
			startCnt = (int)(selectPage * MAX_VIEW_DATA);
		}
		int createCnt = 0;
		switch (viewCode)
		{
		case AssembleyUtil.ViewType.Avatar:
			this.numSprite.spriteName = "charaNumBg";
			this.numLabel.text = pageTotalCnt.ToString() + "/" + userDetail.character_max.ToString();
			this.noneItemLabel.text = String.Empty;

			// The loop starts at fastNo, skips indices below startCnt, and breaks after
			// MAX_VIEW_DATA views.
			for (int i = fastNo; i < pageTotalCnt; i++)
			{
				if(startCnt > i)
				{
					continue;
				}
				if(createCnt >= MAX_VIEW_DATA)
				{
					break;
				}

				createCnt++;

				PartyDataItem dataItem = null;
				if(0 < this.avatarItemsStok.Count)
				{
					// A pooled view is reused and made visible before any new one is instantiated.
					dataItem = this.avatarItemsStok[0];
					dataItem.VisibleItem(true);
					this.avatarItemsStok.RemoveAt(0);
				}
				else
				{
					GameObject avatarItemObj = Instantiate (this.partyUtil.AvatarItemResource, this.partyUtil.POINT_ZEOR, this.partyUtil.ROTATE_IDENTITY) as GameObject;
					dataItem = avatarItemObj.GetComponent<PartyDataItem>();
				}
				string dataID = inData[i].id;
				// A repeated id replaces the earlier dictionary entry, and that earlier view is no
				// longer tracked.
				this.usedAvatarItems[dataID] = dataItem;
				dataItem.SetData_Avatar (this.avatarIndex.avatars [dataID], 0, this.MemberClick);

				dataItem.transform.parent = this.memberViewArea;
				dataItem.transform.localScale = this.avatarUtil.BASE_SIZE;
				// Avatar views are named by their index in inData; tank views keep their names.
				dataItem.gameObject.name = i.ToString();

				if( String.IsNullOrEmpty(this.myViewData.id) == false &&  dataItem.myId.Equals(this.myViewData.id))
				{
                    dataItem.SetToggleSelection(true);
				}
			}

			break;
		case AssembleyUtil.ViewType.Tank:
			this.numSprite.spriteName = "tankNumBg";
			this.numLabel.text = pageTotalCnt.ToString();
			// The empty-list message is set only for tanks.
			if( 0 >= pageTotalCnt ) {
				this.noneItemLabel.text = this.tankUtil.NONE_TANK_MSG;
			}
			
			for (int i = fastNo; i < pageTotalCnt; i++) {
				if (startCnt > i) {
					continue;
				}
				if (createCnt >= MAX_VIEW_DATA) {
					break;
				}

				createCnt++;

				PartyDataItem dataItem = null;
				if (0 < this.tankItemsStok.Count) {
					dataItem = this.tankItemsStok [0];
					dataItem.VisibleItem (true);
					this.tankItemsStok.RemoveAt (0);
				} else {
					GameObject tankItemObj = Instantiate (this.partyUtil.TankItemResource, this.partyUtil.POINT_ZEOR, this.partyUtil.ROTATE_IDENTITY) as GameObject;
					dataItem = tankItemObj.GetComponent<PartyDataItem> ();
				}
				string dataID = inData [i].id;
				this.usedTankItems [dataID] = dataItem;

				dataItem.SetData_Tank (this.tankIndex.tanks [dataID], 0, this.MemberClick);
				dataItem.transform.parent = this.memberViewArea;
				dataItem.transform.localScale = this.avatarUtil.BASE_SIZE;
				if( String.IsNullOrEmpty(this.myViewData.id) == false &&  dataItem.myId.Equals(this.myViewData.id)) {
					dataItem.SetToggleSelection(true);
				}
			}
			break;
		}

		// With zero or one views, the dummy object joins the grid before Reposition runs.
		if( 1 >= createCnt ) {
			this.DummyGridObj.SetActive(true);
			this.DummyGridObj.transform.parent = this.memberViewArea;
		} else {
			this.DummyGridObj.SetActive(false);
			this.DummyGridObj.transform.parent = this.memberViewArea.parent;
		}
		this.grid.Reposition ();
		this.scroll.ResetPosition ();
	}	//void ViewPartyMemberItems(List<AssembleParamBase> inData, int fastNo = 0)

	private void ResetViewArea()
	{
		this.dummyToggle.value = true;

		if (null != this.usedAvatarItems && 0 < this.usedAvatarItems.Count) {
			// The keys are copied first, because removing entries while enumerating a dictionary
			// throws.
			List<string> dataIDs = new List<string> (this.usedAvatarItems.Keys);
			for (int i = 0, max = dataIDs.Count; i < max; i++) {
				this.avatarItemsStok.Add(this.usedAvatarItems[dataIDs[i]]);
				this.usedAvatarItems[dataIDs[i]].VisibleItem (false);
				this.usedAvatarItems.Remove (dataIDs [i]);
			}
		}
		
		if (null != this.usedTankItems && 0 < this.usedTankItems.Count) {
			List<string> dataIDs = new List<string> (this.usedTankItems.Keys);
			for (int i = 0, max = dataIDs.Count; i < max; i++) {
				this.tankItemsStok.Add(this.usedTankItems[dataIDs[i]]);
				this.usedTankItems[dataIDs[i]].VisibleItem (false);
				this.usedTankItems.Remove (dataIDs [i]);
			}
		}

        // The buttons stay disabled until a selection enables them again.
        Array.ForEach(
            this.buttons,
            (button) => { button.isEnabled = false; }
        );
    }

    public void Back()
	{
		this.ResetViewArea ();
		// All shown views return to the pools before the panel changes.
		this.m_PanelManager.PanelChangeByIndex(9, false);
	}

	public void ChangeViewType()
	{
		this.myModal.Open<UIFilterModal>(this.filterModal).Args(this.filterCode).Callback(this.FilterExect);	
	}

	private void FilterExect(int inFilterCode)
	{
		// Choosing the current filter again does nothing.
		if (this.filterCode.Equals (inFilterCode)) {
			return;
		}

		this.filterCode = inFilterCode;
		// The filter always applies to the full memberList, and the count label uses the
		// precomputed user maximum.
		this.nowView = this.partyUtil.FilerDataItems (this.memberList, this.filterCode);
		int totalCount = nowView.Count;
		this.pageMax = 0;
		if (0 < totalCount) {
			this.pageMax = Mathf.CeilToInt (((float)totalCount / MAX_VIEW_DATA));
		}
		this.numLabel.text = totalCount.ToString () + this.userAvatarMax;
		this.filterLabel.text = ((PartyDataUtil.AutoFilter)this.filterCode).ToString ();

		this.dummyToggle.value = true;
		// The selection is cleared because the filtered page may no longer contain it.
		this.myViewData.id = String.Empty;
		this.ResetPage ();
		this.ViewPartyMemberItems (this.nowView);
	}

	public void ChangeSortType()
	{
		// sortData is created here, before the modal opens, so SortExect can compare against it.
		if (this.sortData == null) {
			this.sortData = new SortData ();
		}
		switch (this.viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			this.myModal.Open<UIAvatarSortModal>(this.avatarSortModal).Args(this.sortData).Callback(this.SortExect);	
			break;
		case AssembleyUtil.ViewType.Tank:
			this.myModal.Open<UITankSortModal>(this.tankSortModal).Args(this.sortData).Callback(this.SortExect);	
			break;
		}
	}

	private void SortExect(SortData inData)
	{
		// An unchanged type and direction does nothing.
		if( this.sortData.SortTypeCode.Equals(inData.SortTypeCode) &&  this.sortData.SortUpBotCode.Equals(inData.SortUpBotCode)) {
			return;
		}

		this.sortData = inData;
		// nowView is sorted, so a filter applied earlier is kept.
		this.partyUtil.SortDataItems (ref this.nowView, this.sortData.SortTypeCode, this.sortData.SortUpBotCode);
		switch (this.viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			this.sortLabel.text = ((PartyDataUtil.SortType_Avatar)sortData.SortTypeCode).ToString();
			break;
		case AssembleyUtil.ViewType.Tank:
			this.sortLabel.text = ((PartyDataUtil.SortType_Tank)sortData.SortTypeCode).ToString();
			break;
		}
		this.dummyToggle.value = true;
		this.myViewData.id = String.Empty;
		this.ResetPage ();
		this.ViewPartyMemberItems (this.nowView);
	}

	public void AvatarView()
	{
		// Switching to avatars resets the filter and the sort codes, clears the selection, and
		// rebuilds the list.
		if (AssembleyUtil.ViewType.Avatar.Equals(this.viewCode)) {
			return;
		}

		this.viewCode = AssembleyUtil.ViewType.Avatar;
		this.filterCode = 0;
		if (null != this.sortData) {
			this.sortData.SortTypeCode = (int)PartyDataUtil.SortType_Avatar.作成順;
			this.sortData.SortUpBotCode = (int)PartyDataUtil.SortType_UpBot.昇順;
		}
		this.dummyToggle.value = true;
		this.myViewData.id = String.Empty;
		this.SetViewItems ();
	}

	public void TankView()
	{
		// The tank counterpart of AvatarView; the filter button is disabled by SetViewItems.
		if (AssembleyUtil.ViewType.Tank.Equals(this.viewCode)) {
			return;
		}

		this.viewCode = AssembleyUtil.ViewType.Tank;
		this.filterCode = 0;
		if (null != this.sortData) {
			this.sortData.SortTypeCode = (int)PartyDataUtil.SortType_Tank.入手順;
			this.sortData.SortUpBotCode = (int)PartyDataUtil.SortType_UpBot.昇順;
		}
		this.dummyToggle.value = true;
		this.myViewData.id = String.Empty;
		this.SetViewItems ();
	}
	
	//UIButton用
	public override void NextPage ()
	{
		base.NextPage ();
		// The base class moves selectPage; the page is then redrawn from nowView.
		this.ViewPartyMemberItems (this.nowView);
	}
	
	//UIButton用
	public override void PrevPage ()
	{
		base.PrevPage ();
		// selectPage is passed as the loop start; startCnt still skips everything before the page,
		// so with 10 per page, page 1 starts its loop at 1 and draws from 10.
		this.ViewPartyMemberItems (this.nowView, selectPage);
	}

	// 装備詳細画面
	public void ViewEquip()
	{
		// Nothing happens without a selected entry, and the same holds for ViewStatus and
		// ViewSkill.
		if( String.IsNullOrEmpty( this.myViewData.id ) ) {
			return;
		}

		ML_UIPanelBase nextPanel;
		switch(this.viewCode)
		{
		case AssembleyUtil.ViewType.Avatar :
			AvatarModelData avatarData = this.avatarIndex.avatars[this.myViewData.id];
			int userClass = avatarData.avatarParam.userDataCache.character_class;
			// Avatars with character_class below 210 go to panel 2, all others to panel 3; the
			// view data is set on the target before the change.
			if( 210 > userClass ) {
				nextPanel = this.m_PanelManager.GetPanel(2);
				nextPanel.m_ExData = myViewData;
				this.m_PanelManager.PanelChangeByIndex( 2, false );
			
			} else {
				nextPanel = this.m_PanelManager.GetPanel(3);
				nextPanel.m_ExData = myViewData;
				this.m_PanelManager.PanelChangeByIndex( 3, false );

			}
			break;
		case AssembleyUtil.ViewType.Tank :
			nextPanel = this.m_PanelManager.GetPanel(1);
			nextPanel.m_ExData = myViewData;
			this.m_PanelManager.PanelChangeByIndex( 1, false );
			break;
		}
	}

	// ステータス詳細画面
	public void ViewStatus()
	{
		if( String.IsNullOrEmpty( this.myViewData.id ) ) {
			return;
		}

		ML_UIPanelBase nextPanel;
		switch(this.viewCode)
		{
		case AssembleyUtil.ViewType.Avatar :
			nextPanel = this.m_PanelManager.GetPanel(5);
			nextPanel.m_ExData = myViewData;
			this.m_PanelManager.PanelChangeByIndex( 5, false );
			break;
		case AssembleyUtil.ViewType.Tank :
			nextPanel = this.m_PanelManager.GetPanel(4);
			nextPanel.m_ExData = myViewData;
			this.m_PanelManager.PanelChangeByIndex( 4, false );
			break;
		}
	}

	// スキル一覧画面
	public void ViewSkill()
	{
		if( String.IsNullOrEmpty( this.myViewData.id ) ) {
			return;
		}

		ML_UIPanelBase nextPanel;
		switch(this.viewCode)
		{
		case AssembleyUtil.ViewType.Avatar :
			nextPanel = this.m_PanelManager.GetPanel(7);
			nextPanel.m_ExData = myViewData;
			this.m_PanelManager.PanelChangeByIndex( 7, false );
			break;
		case AssembleyUtil.ViewType.Tank :
			nextPanel = this.m_PanelManager.GetPanel(6);
			nextPanel.m_ExData = myViewData;
			this.m_PanelManager.PanelChangeByIndex( 6, false );
			break;
		}
	}



	public override void MemberClick (PartyDataItem item)
	{
		base.MemberClick (item);
	}
	
	public void DestroyPartyChange()
	{
		// ResetViewArea first moves every shown view into the pools, so the destroy loops reach
		// all item objects. Afterwards the pools, dictionaries, partyUtil and member lists are
		// released.
		this.dummyToggle.value = true;
		this.myViewData.id = String.Empty;
		this.ResetViewArea ();

		if (null != this.avatarItemsStok && 0 < this.avatarItemsStok.Count) {
			for(int i = 0, max = this.avatarItemsStok.Count; i < max; i++)
			{
				Destroy(this.avatarItemsStok[i].transform.gameObject);
			}
		}
		if (null != this.tankItemsStok && 0 < this.tankItemsStok.Count) {
			for(int i = 0, max = this.tankItemsStok.Count; i < max; i++)
			{
				Destroy(this.tankItemsStok[i].transform.gameObject);
			}
		}

		if (null != this.avatarItemsStok) {
			this.avatarItemsStok.Clear ();
		}
		this.avatarItemsStok = null;
		if (null != this.tankItemsStok) {
			this.tankItemsStok.Clear ();
		}
		this.tankItemsStok = null;
		if (null != this.usedAvatarItems) {
			this.usedAvatarItems.Clear ();
		}
		this.usedAvatarItems = null;
		if (null != this.usedTankItems) {
			this.usedTankItems.Clear ();
		}
		this.usedTankItems = null;
		this.partyUtil = null;
		this.memberList = null;
		this.ViewListObject = null;
	}
}
