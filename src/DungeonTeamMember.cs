/*
 * Party view panel for the dungeon screen that shows each avatar slot next to its tank slot and
 * opens a status panel for the selected one. A SimpleStateMachine created in Awake moves into a
 * before-show or before-shut handler when the panel starts or shuts, then returns to _wait. On
 * first show, Init loads the team and builds the slots. When the panel comes back with
 * PartyPanalViewData in m_ExData, only the selection is reset. Clicking a slot records whether it
 * is an avatar or a tank, and ViewStatus opens the matching panel with that slot's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonTeamMember : PartyViewUiBase{

	public CommonModalManager			commandModalManager;
	public UIModalItemDetailPack  	deteilModal;

	public  PartyPanalViewData myViewData;
	
	public List<TeamingItemData> avatarDataItems;
	/**<アバターデータアイテム*/
	private int itemLength;
	/**<データアイテムの配列長*/
	public List<TeamingItemData> tankDataItems;
	/**<戦車データアイテム*/
	public UILabel nameLabel;

	public UIButton statusButton;
	private NR_parts_user_team partyData;
	
	private TeamingData myTeamingData;
	/**<自分が選択したパーティ情報*/
	
	/** 戦車のデータインデックス */
	private TankDataIndex tankIndex;
	/** アバターのデータインデックス */
	private AvatarDataIndex avatarIndex;
	
	private AssembleyUtil.ViewType viewCode;
	/**<viewcodeは識別コード。Avatar/Tankのどちらか*/                    
	private TeamingItemData selectItem;
	/**<選択された要素を格納*/
	
	private PartyDataUtil partyUtil;



	/// <summary>
	/// The machine is created here if it does not already exist, because StartPanel and ShutPanel
	/// call Goto on it without a null check.
	/// </summary>
	void Awake(){
		if (m_StateMachine == null) {
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	// Update is called once per frame
	void Update () {
		if(m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}
	
	[HideInInspector]
	public override void StartPanel()
	{
		// The handler is set before base.StartPanel runs.
		m_StateMachine.Goto(this._beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel(){
		m_StateMachine.Goto(this._beforeShutPanel);
		base.ShutPanel();
	}

	
	protected void _beforeShowPanel( bool i_bFirst )
	{	
		// PartyPanalViewData in m_ExData means the panel is returning from a status view, and then
		// the existing slots are kept.
		if( m_ExData != null && m_ExData is PartyPanalViewData ){
			myViewData = (PartyPanalViewData)m_ExData;

			ReView();
		}else{
			Init ();
		}
		_endRady();
		m_StateMachine.Goto(this._wait);
	}
	
	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto(this._wait);
	}


	public void Init(){
		MLMaxHpSp.Update ();
		// Singletons are cached only the first time; the modal references are set again on every
		// Init.
		if(partyUtil==null){
			partyUtil=PartyDataUtil.Instance;
			tankIndex = TankAssemblerAPI.TankDatas;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			
			itemLength=avatarDataItems.Count;
		}
		partyUtil.ModalInstance=myModal;
		partyUtil.DetailModalInstance=deteilModal;
		
		if(myTeamingData==null){
			myTeamingData=new TeamingData();
		}
		myTeamingData.Init_MLLocalCharaData();
		partyUtil.LoadMyTeamData(true);
		
		statusButton.isEnabled = false;
		
		dummyToggle.value = true;

		MakePartyList();
	}
	
	private void ReView(){
		
		selectItem=null;
		
		dummyToggle.value = true;
		
		statusButton.isEnabled = false;
	}
	
	/**
	 * 画面に表示するデータを表示
	 */
	private void MakePartyList()
	{	
		// Index i selects the team slot, the slot's widget and MLLocalCharaData.m_data[i] all at
		// once, so teamMembers, teamTanks, m_data and tankDataItems must be at least as long as
		// avatarDataItems. An id of 0 marks an empty slot.
		int len = avatarDataItems.Count;
		
		for(int i=0;i<len;i++){
			if(myTeamingData.teamMembers[i]==0){
				// An empty avatar slot gets no click handler, while an empty tank slot still gets
				// TankClick.
				avatarDataItems[i].SetDataEmpty(null);
				avatarDataItems[i].LightUpItem(false);
			}else{
				var key = myTeamingData.teamMembers[i].ToString();
				
				if(avatarIndex.avatars.ContainsKey(key))
				{
					// MLLocalCharaDataのパラメータを保存.
					avatarIndex.avatars[key].avatarParam.hp     = MLLocalCharaData.m_data[i].hp     ;
					avatarIndex.avatars[key].avatarParam.hp_max = MLLocalCharaData.m_data[i].hp_max ;

					avatarDataItems[i].SetData_Avatar(avatarIndex.avatars[key],MemberClick);
					
					avatarDataItems[i].SetBadStatus((int)MLLocalCharaData.Get(avatarIndex.avatars[key].avatarParam.userDataCache.id).chara_status_continuous);
					avatarDataItems[i].LightUpItem(true);
				}else{
					avatarDataItems[i].SetDataEmpty(MemberClick);
					avatarDataItems[i].LightUpItem(false);
				}
			}
			
			if(myTeamingData.teamTanks[i]==0){
				tankDataItems[i].SetDataEmpty(TankClick);
				tankDataItems[i].LightUpItem(false);
			}else{
				var key = myTeamingData.teamTanks[i].ToString();
				
				if(tankIndex.tanks.ContainsKey(key))
				{
					// MLLocalCharaDataのパラメータを保存.
					tankIndex.tanks[key].tankParam.hp = MLLocalCharaData.m_data [i].sp;
					tankIndex.tanks[key].tankParam.hp_max = MLLocalCharaData.m_data [i].sp_max;
					tankDataItems[i].SetData_Tank (tankIndex.tanks [key],myTeamingData.teamMembers[i],TankClick);
					
					tankDataItems[i].SetBadStatus ((int)(MLLocalCharaData.Get_byTankId(tankIndex.tanks [key].tankParam.userDataCache.id)).tank_status_continuous);
					tankDataItems[i].LightUpItem(true);
				}else{
					tankDataItems[i].SetDataEmpty(TankClick);
					tankDataItems[i].LightUpItem(false);
				}
			}
		}
		
		nameLabel.text = myTeamingData.name;
	}
	
	/**<パーティ画面へ*/
	public void Back() {
		
		partyUtil.ModalInstance=null;
		commandModalManager.CloseStatusPanel();
		m_PanelManager.HidePanel (this.gameObject);
		
	}
	
	/// <summary>
	/// The status button is enabled only when the clicked item has a non-empty myId, and ViewStatus
	/// depends on that to find a selection.
	/// </summary>
	public void MemberClick(TeamingItemData item)
	{
		viewCode=AssembleyUtil.ViewType.Avatar;
		selectItem=item;
		if (null == selectItem || string.IsNullOrEmpty(selectItem.myId))
		{
			statusButton.isEnabled = false;
		} else {
			statusButton.isEnabled=true;
		}
	}
	
	public void TankClick(TeamingItemData item)
	{
		viewCode=AssembleyUtil.ViewType.Tank;
		selectItem=item;
		if (null == selectItem || string.IsNullOrEmpty(selectItem.myId))
		{
			statusButton.isEnabled = false;
		} else {
			statusButton.isEnabled=true;
		}
		
	}

	/// <summary>
	/// The view data is created once and then only has its id changed. An avatar opens panel 5 and
	/// a tank opens panel 4, each receiving the view data as m_ExData.
	/// </summary>
	public void ViewStatus(){
	
		if(myViewData==null){
			myViewData = new PartyPanalViewData (selectItem.myId,this.gameObject,MLPartyPanelManager.ViewMode.Dungeon);
		}else{
			myViewData.id=selectItem.myId;
		}
		
		ML_UIPanelBase tempPanel;
		if ((AssembleyUtil.ViewType.Avatar).Equals(viewCode)) {
			
			tempPanel = m_PanelManager.GetPanel (5);
			tempPanel.m_ExData=myViewData;
			m_PanelManager.PanelChangeByIndex (5,false);
			
		} else if ((AssembleyUtil.ViewType.Tank).Equals(viewCode)) {
			tempPanel = m_PanelManager.GetPanel (4);
			tempPanel.m_ExData=myViewData;
			m_PanelManager.PanelChangeByIndex (4,false);
		}
	}
}
