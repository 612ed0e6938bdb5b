/*
 * Edits the user's teams on a panel that runs through a SimpleStateMachine. Awake parks it in
 * _wait, and StartPanel and ShutPanel route to _beforeShowPanel and _beforeShutPanel. The show
 * step chooses ReView, MakePartyList or Init by the type of m_ExData. Init lays out the team slot
 * buttons from the user's team list and team_max, then MakePartyList fills the avatar and tank
 * slots from myTeamingData. Slot clicks store selectItem and viewCode, and ViewStatus, ViewChange
 * and SetMercenary read them later. A main party change stays in mainPartyId until Back sends it
 * to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyMakingUi : PartyViewUiBase {
	//見せるキャラクター
	public PartyPanalViewData myViewData;

	//終了コールバック
	public System.Action<bool> onFinish;

	//モーダルindex一時保存用ゾーン
	//名前変更
	public UIModal nameEntryModal;
	//チーム追加
	public UIModal teamAddModal;
	//チーム追加完了
	public UIModal teamAddedModal;

	//Avatarのアイテム
	public List<PartyDataItem> avatarDataItems;
	private int itemLength;

	//タンクのアイテム
	public List<PartyDataItem> tankDataItems;

	//メインパーティ表示スプライト
	public GameObject mainPartySpriteObj;
	//メインパーティ変更ボタン
	public UIButton mainPartyChangeButton;

	//チェンジボタン
	public List<GameObject> partyChangeButtonObjs;
	private List<UIToggle> partyChangeToggles;
	private List<UiParamData> partyChangeButtonDatas;

	//チーム追加
	public GameObject addTeamButton;

	//変更変更ボタン
	public GameObject changeButtonObj;
	private UIButton changeButton;
	private UISprite changeSprite;
	/// <summary>
	/// These names go to both the sprite and the button's normalSprite through SetButtonLabel.
	/// </summary>
	private string BUTTON_CHANGE = "btnChange";
	private string BUTTON_ADD = "btnAdd";
	private string BUTTON_TAKEOFF = "btnTakeOff";

	//ステータスボタン
	public UIButton statusButton;

	//名前変更ラベル
	public UILabel nameLabel;

	//チームパーティ
	private TeamingData myTeamingData;
	//パーティリスト
	private List<NR_parts_user_team> partyList;

	//タンクのデータ
	private TankDataIndex tankIndex;
	//アバターデータ
	private AvatarDataIndex avatarIndex;
	//メインパーティのId
	private long mainPartyId;

	//選択しているビュー
	private AssembleyUtil.ViewType viewCode;
	//選択しているアイテム
	private PartyDataItem selectItem;

	//DBアクセス
	private NReq_organizeteam_set_main_team nreqSetMainTeam = null;
	private NReq_organizeteam_add_frame neqAddTeam = null;

	//エラー用モーダル
	private UIModalGeneralPurpose globalModal;

	//インスタンス
	private PartyDataUtil partyUtil;

	//-----------------------------------
	//-------MonoBehaviourMethod----------
	//-----------------------------------
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		if (m_StateMachine == null) {
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		if (m_StateMachine != null) {
			m_StateMachine.Update();
		}
	}

	/// <summary>
	/// Starts the panel.
	/// </summary>
	[HideInInspector]
	public override void StartPanel() {
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	/// <summary>
	/// Shuts the panel.
	/// </summary>
	[HideInInspector]
	public override void ShutPanel() {
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	/// <summary>
	/// パーティチェンジのパネルを表示する前に
	/// 必要なデータの確認。
	/// 外部参照がない場合は、データベースを参照する
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// The type of m_ExData picks the path. PartyPanalViewData reloads the current team through
		// ReView, and TeamingData is drawn as given. Anything else, null included, runs the full
		// Init.
		if(m_ExData != null && m_ExData is PartyPanalViewData) {
			myViewData = (PartyPanalViewData)m_ExData;
			ReView();
		} else if(m_ExData != null && m_ExData is TeamingData) {
			myTeamingData = (TeamingData)m_ExData;
			MakePartyList();
		} else {
			Init();
		}
		//此処まできたら、表示する
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// パーティチェンジのパネルをを非表示にする前に必要なデータ作成
	/// </summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		//パネルを非表示にする
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	//-----------------------------------
	//-------MonoBehaviourMethod----------
	//-----------------------------------

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
		//炊き出し用データがなければ生成
		if(myViewData == null) {
			// Without data passed in, the view data defaults to the LandShip mode.
			myViewData = new PartyPanalViewData(string.Empty, this.gameObject, MLPartyPanelManager.ViewMode.LandShip);
		}
		//初回だけ呼ぶ
		if(partyUtil == null) {
			partyUtil = PartyDataUtil.Instance;
			tankIndex = TankAssemblerAPI.TankDatas;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			myModal = partyUtil.ModalInstance;

			//ボタンを固めて置く
			partyChangeToggles = new List<UIToggle>();
			partyChangeButtonDatas = new List<UiParamData>();
			itemLength = avatarDataItems.Count;
			int buttonLength = partyChangeButtonObjs.Count;
			for(int i = 0; buttonLength > i; i++) {
				partyChangeToggles.Add(partyChangeButtonObjs[i].GetComponent<UIToggle>());
				UiParamData uiParams = partyChangeButtonObjs[i].GetComponent<UiParamData>();
				partyChangeButtonDatas.Add(uiParams);
			}

			changeButton = changeButtonObj.GetComponent<UIButton>();
			changeSprite = changeButtonObj.transform.FindChild(partyUtil.BUTTON_SPRITE).GetComponent<UISprite>();
		}

		//マイチーム情報を先に焚き付ける
		partyList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
		// With an empty team list, the slot buttons and avatar rows are left as they were and only
		// the action buttons are disabled.
		if(0 < partyList.Count) {
			//不要な変更ボタンを削除
			int userTeamMax = Global.param.user.user_detail.team_max;
			int buttonLength = partyChangeToggles.Count;
			for(int i = 0; buttonLength > i; i++) {
				//表示
				if(i < userTeamMax) {
					partyChangeButtonObjs[i].SetActive(true);
					partyChangeButtonDatas[i].st_status = (i + 1).ToString();
				} else {
					//チーム追加枠にする
					if(i.Equals(userTeamMax)) {
						addTeamButton.transform.position = partyChangeButtonObjs[i].transform.position;
					}
					//そうでないのは削除
					partyChangeButtonObjs[i].SetActive(false);
				}
			}

			//MAXならチーム追加はふせる
			if(buttonLength <= userTeamMax) {
				addTeamButton.SetActive(false);
			}

			//メインパーティを表示
			mainPartyId = Global.param.user.user_detail.user_team_id;
			int mainParty_no = Global.param.user.GetUserMainTeam().no;
			// Team numbers are one-based and toggles are zero-based, so main team no 2 turns on
			// toggle index 1.
			int mainParty_row = mainParty_no - 1;
			partyChangeToggles[mainParty_row].value = true;

			//チームリストを細かく分割
			if(myTeamingData == null) {
				myTeamingData = new TeamingData();
			}
			myTeamingData.Init(mainParty_no);
			MakePartyList();
			ChangeMainPartyButton();
		}
		SetButtonActive(false);
	}

	/// <summary>
	/// 画面再表示。メンバー・コスチュームの着替え・スキル装着などから帰ってきた時は
	/// こちらを使用
	/// </summary>
	private void ReView() {
		if(myTeamingData == null) {
			myTeamingData = new TeamingData();
			myTeamingData.Init(0);
		} else {
			// Init is called with the team's own number, so the same team reloads with fresh data.
			myTeamingData.Init(myTeamingData.no);
		}
		partyChangeToggles[myTeamingData.no - 1].value = true;
		dummyToggle.value = true;
		MakePartyList();
	}

	/// <summary>
	/// パーティリストを生成
	/// </summary>
	private void MakePartyList() {
		int length = avatarDataItems.Count;

		// The last avatar row is the helper slot and uses MercenaryClick. With 4 rows, indices 0
		// to 2 are members and 3 is the helper, which matches the index 3 that MercenaryClick and
		// ViewChange check.
		int avaterJadge = length - 1;
		for(int i = 0; length > i; i ++) {
			//アバター
			if(i < avaterJadge) {
				//メンバー設定
				if(myTeamingData.teamMembers[i] == 0) {
					avatarDataItems[i].SetDataEmpty(i, MemberClick);
					avatarDataItems[i].SetRemoveMemberItem();
					//アバターグレー
					avatarDataItems[i].LightUpItem(false);
				} else {
					string memberId = myTeamingData.teamMembers[i].ToString();
					// An id missing from avatarIndex is also drawn as an empty, greyed slot.
					if(avatarIndex.avatars.ContainsKey(memberId)) {
						AvatarModelData avatar = avatarIndex.avatars[memberId];
						avatarDataItems[i].SetData_Avatar(avatar, i, MemberClick);
						//アバター表示復活
						avatarDataItems[i].LightUpItem(true);
					} else {
						avatarDataItems[i].SetDataEmpty(i, MemberClick);
						avatarDataItems[i].SetRemoveMemberItem();
						//アバターグレー
						avatarDataItems[i].LightUpItem(false);
					}
				}
			} else {
				//傭兵
				if(myTeamingData.teamMembers[i] == 0) {
					avatarDataItems[i].SetDataEmpty(i, MercenaryClick);
					avatarDataItems[i].SetRemoveMemberItem();
					//アバターグレー
					avatarDataItems[i].LightUpItem(false);
				} else {
					string memberId = myTeamingData.teamMembers[i].ToString();
					// A helper id missing from avatarIndex shows the slot as empty.
					if(avatarIndex.avatars.ContainsKey(memberId)) {
						AvatarModelData avatar = avatarIndex.avatars[memberId];
						avatarDataItems[i].SetData_Avatar(avatar, i, MercenaryClick);
						// The helper row is lit by helperFlg, not always lit like member rows.
						avatarDataItems[i].LightUpIdem_helper(myTeamingData.helperFlg);
					} else {
						avatarDataItems[i].SetDataEmpty(i, MercenaryClick);
						avatarDataItems[i].SetRemoveMemberItem();
						//アバターグレー
						avatarDataItems[i].LightUpItem(false);
					}
				}
			}

			//タンク
			if(myTeamingData.teamTanks[i] == 0) {
				tankDataItems[i].SetDataEmpty(i, TankClick);
				tankDataItems[i].SetRemoveMemberItem();
				//タンクグレー
				tankDataItems[i].LightUpItem(false);
			} else {
				string tankId = myTeamingData.teamTanks[i].ToString();
				if(tankIndex.tanks.ContainsKey(tankId)) {
					TankModelData tank = tankIndex.tanks[tankId];
					tankDataItems[i].SetData_Tank(tank, i, TankClick);
					// The tank in row i takes its ride status from the avatar set into row i
					// earlier in this same pass. An empty avatar row skips it.
					if(!string.IsNullOrEmpty(avatarDataItems[i].myId)) {
						AvatarModelData avatar = avatarIndex.avatars[avatarDataItems[i].myId];
						tankDataItems[i].AddRideStatus(avatar.avatarParam.userDataCache, true);
					}
					//タンク表示復活
					tankDataItems[i].LightUpItem(true);
				} else {
					tankDataItems[i].SetDataEmpty(i, TankClick);
					tankDataItems[i].SetRemoveMemberItem();
					//タンクグレー
					tankDataItems[i].LightUpItem(false);
				}
			}
		}
		nameLabel.text = myTeamingData.name;

		//メインパーティを表示
		if(myTeamingData.id.Equals(mainPartyId)) {
			mainPartySpriteObj.SetActive(true);
			mainPartyChangeButton.isEnabled = false;
		} else {
			mainPartySpriteObj.SetActive(false);
			mainPartyChangeButton.isEnabled = true;
		}
		SetButtonActive(false);
		myViewData.id = string.Empty;
	}

	//-------ビューボタン----------
	//<返る>
	public void Back() {
		dummyToggle.value = true;

		//メインパーティが変更となっていたら、ここでデータベースを更新・同時に戻る
		if(!mainPartyId.Equals(Global.param.user.user_detail.user_team_id)) {
			if(null == nreqSetMainTeam) {
				nreqSetMainTeam = new NReq_organizeteam_set_main_team();
			}

			//アバターの写し身設定
			string userAvatarPhotoStr = string.Empty;
			// The new main team's leader photo is sent with the request, or an empty string if the
			// avatar or its photo is missing.
			NR_parts_user_team tmpUserTeam = Global.param.user.GetUserTeamData(mainPartyId, true);
			AvatarModelData tmpAvatar = AvatarAssemblerAPI.GetAvatarData(tmpUserTeam.leader_user_character_id);
			if(null != tmpAvatar && null != tmpAvatar.modelData && !string.IsNullOrEmpty(tmpAvatar.modelData.photoBytes)) {
				userAvatarPhotoStr = tmpAvatar.modelData.photoBytes;
			}

			//ロックをかける
			InteractionBlocker.Start();
			MLLoading.Show(false);

			//DB更新完了時のコールバック定義：チーム画面推移に変更
			nreqSetMainTeam.start(mainPartyId, userAvatarPhotoStr, delegate( NReq_organizeteam_set_main_team.ResponseData res ) {
				Global.param.user.SetUserDetail(res.user_detail);

				MLLoading.Hide(false);
				InteractionBlocker.End();

				m_PanelManager.PanelChangeByIndex(9, false);
			});
		} else {
			m_PanelManager.PanelChangeByIndex(9, false);
		}
	}
	//<名前>
	public void NameChange() {
		myModal.Open<UINameEntryModal>(nameEntryModal)
			.Args(nameLabel.text)
			.Callback(delegate( string text ) {
				// Empty text closes the modal with no change. Otherwise the label updates only
				// when ChangeName calls endCollback.
				if(!string.IsNullOrEmpty(text)) {
					myTeamingData.name = text;
					myTeamingData.endCollback = delegate() {
						nameLabel.text = text;
					};
					myTeamingData.endErrorCallback = delegate() {
						if(null == globalModal) {
							globalModal = partyUtil.GetGeneralModalInstance;
						}
							
						// On failure an alert opens, and its callback reopens the name entry modal
						// to retry.
						globalModal.Alert(
							TextGet.GetText( StringTableKeys.KEY.name_entory_failed ),
							delegate() {
								this.NameChange();
							},
							UIModalGeneralPurposeFlags.Caution,
							null
						);
					};
					myTeamingData.ChangeName();
				}
			});
	}
	//<メインパーティ変更>
	public void ChangeMainParty() {
		// Only the local id changes here. The server is updated later in Back.
		mainPartyId = myTeamingData.id;
		ChangeMainPartyButton();
	}
	private void ChangeMainPartyButton() {
		//メインパーティを表示
		if(mainPartyId.Equals(myTeamingData.id)) {
			mainPartySpriteObj.SetActive(true);
			mainPartyChangeButton.isEnabled = false;
		} else {
			mainPartySpriteObj.SetActive(false);
			mainPartyChangeButton.isEnabled = true;
		}
	}
	//<メンバー-アバター>
	public void MemberClick(PartyDataItem item) {
		viewCode = AssembleyUtil.ViewType.Avatar;
		selectItem = item;
		SetButtonLabel(BUTTON_CHANGE);
		SetButtonActive(false);
		SetButtonActive(true);
	}
	//<タンク>
	public void TankClick(PartyDataItem item) {
		viewCode = AssembleyUtil.ViewType.Tank;
		selectItem = item;
		SetButtonLabel(BUTTON_CHANGE);
		SetButtonActive(false);
		// The change button is enabled and rideId set only when the same row holds an avatar whose
		// myJob is below 210. Otherwise the button stays disabled and rideId is cleared.
		if(!string.IsNullOrEmpty(avatarDataItems[selectItem.myNo].myId) && avatarDataItems[selectItem.myNo].myJob < 210) {
			SetButtonActive(true);
			myViewData.rideId = avatarDataItems[selectItem.myNo].myId;
		} else {
			myViewData.rideId = string.Empty;
		}
	}
	//傭兵
	public void MercenaryClick(PartyDataItem item) {
		SetButtonActive(false);
		viewCode = AssembleyUtil.ViewType.Avatar;
		selectItem = item;
		// The button turns on only when the helper slot holds a member. Its label shows take-off
		// or add according to helperFlg.
		if(!myTeamingData.teamMembers[3].Equals(0)) {
			SetButtonActive(true);
			if(myTeamingData.helperFlg) {
				SetButtonLabel(BUTTON_TAKEOFF);
			} else {
				SetButtonLabel(BUTTON_ADD);
			}
			return;
		}
	}
	private void SetButtonLabel(string label) {
		changeSprite.spriteName = label;
		changeButton.normalSprite = label;
	}
	//<チーム変更>
	public void ThamChenge(string st_no) {
		//DB反映
		//DB反映後はパーティを変更する
		InteractionBlocker.Start();
		MLLoading.Show(false);
		// The current team is saved first. Its endCollback then loads team st_no and redraws it,
		// and clears the selection. If st_no does not parse, only the lock and loading display are
		// released.
		myTeamingData.endCollback = delegate() {
			//ボタン周りを初期化
			int userTeamNo = 0;
			if(int.TryParse(st_no, out userTeamNo)) {
				SetButtonActive(false);
				dummyToggle.value = true;
				selectItem = null;

				//パーティ情報の再焚き付け
				if(myTeamingData == null) {
					myTeamingData = new TeamingData();
				}
				myTeamingData.Init(userTeamNo);
				MakePartyList();
				ChangeMainPartyButton();
			}

			MLLoading.Hide(false);
			InteractionBlocker.End();
		};
		myTeamingData.UpdateDB(false);
	}

	//<ステータスボタン>
	public void ViewStatus() {
		// selectItem is dereferenced here, and it is null after ThamChenge until a slot is clicked
		// again.
		myViewData.id = selectItem.myId;
		ML_UIPanelBase objPanel;
		// Avatar selections open the panel at index 5 and tanks open index 4. Each gets the view
		// data through m_ExData.
		if(AssembleyUtil.ViewType.Avatar.Equals(viewCode)) {
			objPanel = m_PanelManager.GetPanel(5);
			objPanel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex(5, false);
		} else if(AssembleyUtil.ViewType.Tank.Equals(viewCode)) {
			objPanel = m_PanelManager.GetPanel(4);
			objPanel.m_ExData = myViewData;
			m_PanelManager.PanelChangeByIndex(4, false);
		}
	}
	//<組み込みボタン>
	public void ViewChange() {
		//傭兵だったらヘルパー変更へ
		if(AssembleyUtil.ViewType.Avatar.Equals(viewCode) && selectItem.myNo.Equals(3)) {
			SetMercenary();
			return;
		}

		// The slot and view type travel inside myTeamingData to the panel at index 11, which
		// receives it as m_ExData.
		myTeamingData.selectItem = selectItem;
		myTeamingData.viewCode = viewCode;
		ML_UIPanelBase objPanel = m_PanelManager.GetPanel(11);
		objPanel.m_ExData = myTeamingData;
		m_PanelManager.PanelChangeByIndex(11, false);
	}
	//<傭兵ボタン>
	private void SetMercenary() {
		//空じゃなかったら
		if(!string.IsNullOrEmpty( selectItem.myId ) && !PartyDataUtil.Instance.NO_MEMBER_ID.Equals(selectItem.myId) && !myTeamingData.helperFlg) {
			//true化
			myTeamingData.helperFlg = true;
			selectItem.LightUpIdem_helper( true );
			SetButtonLabel( BUTTON_TAKEOFF );
		//もし空状態だったら
		} else {
			//ヘルパー外す
			myTeamingData.helperFlg = false;
			selectItem.LightUpIdem_helper( false );
			SetButtonLabel( BUTTON_ADD );
		}
		//ここでDB変更する
		InteractionBlocker.Start();
		MLLoading.Show(false);
		// endCollback is replaced on each call, so only this handler runs after this UpdateDB.
		myTeamingData.endCollback = delegate() {
			InteractionBlocker.End();
			MLLoading.Hide(false);
		};
		myTeamingData.UpdateDB(false);
	}
	//<チーム追加>
	public void AddTeam() {
		myModal.Open<UITeamAddModal>(teamAddModal)
			.Args(true)
			.Callback(delegate( bool flg ) {
				// After a confirmed addition, a result modal opens. Closing it reruns Init, which
				// lays out the slots again from the updated team_max.
				if(flg) {
					if(null == globalModal) {
						globalModal = partyUtil.GetGeneralModalInstance;
					}
					//成功単体処理
					//6-7. チーム枠が拡張完了したことをプレイヤーに通知する（モーダル2）
					myModal.Open<UITeamAddResultModal>(teamAddedModal)
						.Args(true)
						.Callback(delegate( bool e ) {
							 Init();
						});
				}
			});
	}
	//ボタンアクティブ切替
	private void SetButtonActive(bool flg) {
		// The null checks cover calls made before Init has found the change button.
		if(null != changeButton) {
			changeButton.isEnabled = flg;
		}
		if(null != statusButton) {
			//空状態は押させない
			if(flg && string.IsNullOrEmpty( selectItem.myId )) {
				return;
			}
			statusButton.isEnabled = flg;
		}
	}
}
