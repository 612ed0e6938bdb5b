/*
 * Avatar creation entry panel: it counts the user's own characters, decides whether another may be
 * made, and routes to class-based creation, animal creation, the delete list or the shop. Init
 * sets make_chack, which AvaterMake and AnimalMakes check before loading party data and changing
 * panels; any state other than ok opens the make modal instead. makeNowFlg, passed in as extra
 * data, makes Back ask for confirmation before returning to the top panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterMakeMain : PartyViewUiBase {

	public UILabel avatarCont;
	public UIButton animalButton;
	[SerializeField]
	private UIModal charaMakeModal;

	// ひとまずフラグにしておく。
	private bool makeNowFlg = false;
   
	/// <summary>
	/// Result of the count check in Init; only ok lets creation go ahead directly.
	/// </summary>
	private enum MakeCheck {
		ok,		// 問題なくキャラ作成へ
		over,	// 警告後キャラ作成へ
		limit	// 警告後移行はキャラ削除画面へ
	}
	private MakeCheck make_chack;

	private AvatarDataUtil util;
	private UIModalGeneralPurpose generalModal;
	#region Unity関数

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

	protected void _beforeShowPanel( bool i_bFirst){
		//すでにキャラ作成中かどうか調べる
		if (m_ExData != null && m_ExData is bool) {
			makeNowFlg = (bool)m_ExData;
		} else {
			makeNowFlg = false;
			Init ();
		}
		_endRady();
		m_StateMachine.Goto( _wait);
	}
	protected void _beforeShutPanel( bool i_bFirst){
		_endRady();
		m_StateMachine.Goto( _wait);
	}
	public void Init(){
		NR_parts_user_detail userDetail = Global.param.user.user_detail;
		int count = 0;
		if( Global.param.user.user_character_list != null) {
			//↳nilが含まれているので削る。
			List<NR_parts_user_character> list = new List<NR_parts_user_character>( Global.param.user.user_character_list.Values);
			foreach( var aviData in list){
				// Null entries and characters with a nonzero helper_user_id are not counted.
				if( aviData == null || ! aviData.helper_user_id.Equals( 0)) {
					continue;
				}
				count ++;
			}
		}
		avatarCont.text = count.ToString() + "/" + userDetail.character_max.ToString();

		// The fixed limit of 30 is checked first: 32 characters with a character_max of 35 gives
		// limit, not over; 20 characters with a character_max of 20 gives over.
		if (30 <= count) {
			// アバター本数が30本以上
			make_chack = MakeCheck.limit;
		} else if (userDetail.character_max <= count) {
			// 所持上限数オーバー
			make_chack = MakeCheck.over;
		} else {
			// 問題ないので作成可能
			make_chack = MakeCheck.ok;
		}

		if (null != animalButton) {
			// TGSはアニマルボタンに飛べないので出さないようにする
			animalButton.isEnabled = ( ! TGSManager.IsTGS() );
		}
	}
	//　クラスのスクリプトから呼び出し
	public void AvaterMake( string st_class){
		if( ! MakeCheck.ok.Equals( make_chack)) {
			OpenMakeModal();
			return;
		}
		int classCode = 0;
		// A class string that does not parse as int does nothing.
		if( int.TryParse( st_class, out classCode)){
			MLLoading.Show(false);
			InteractionBlocker.Start();
			// After loading, the parsed class code is handed to the class assemble panel as its
			// extra data.
			PartyLoadAPI.Procession(()=>{
				MLLoading.Hide(false);
				InteractionBlocker.End();
				ML_UIPanelBase pan = m_PanelManager.GetPanel((int)EMListPanelIndex.LISTPANEL_AVATAR_ASSEMBLE_CLASS);
				pan.m_ExData = classCode;
				m_PanelManager.PanelChangeByIndex( (int)EMListPanelIndex.LISTPANEL_AVATAR_ASSEMBLE_CLASS, false);
			},null);
		}
	}
	public void AnimalMakes() {
		if( ! MakeCheck.ok.Equals( make_chack)) {
			OpenMakeModal();
			return;
		}
		MLLoading.Show(false);
		InteractionBlocker.Start();
		PartyLoadAPI.Procession(()=>{
			MLLoading.Hide(false);
			InteractionBlocker.End();
			m_PanelManager.PanelChangeByIndex( (int)EMListPanelIndex.LISTPANEL_AVATAR_ASSEMBLE_FIGURE_CHOICE, false);
		},null);
	}
	private void OpenMakeModal()
	{
		// The modal gets true for over; on confirm, limit leads to the delete panel and any other
		// state to the shop scene.
		myModal.Open<UICharaMakeModal>(charaMakeModal)
			.Args(MakeCheck.over.Equals(make_chack))
			.Callback((bool e) =>
			{
				if (!e)
					return;
				if (MakeCheck.limit.Equals(make_chack))
				{
					m_PanelManager.PanelChangeByIndex((int)EMListPanelIndex.LISTPANEL_AVATAR_DELETE, false);
				}else{
					MLSceneManager.ChangeScene("MetalShopScene");
				}
			});
	}
	//　戻る。
	public void Back(){
		if( makeNowFlg) {
			if( null == generalModal) {
				generalModal = AvatarDataUtil.Instance.GetGeneralModalInstance;
			}
			string longText = TextGet.GetText(StringTableKeys.KEY.character_making_modal_annulment);
			// Close is passed as the callback and changes panel only when it receives true.
			generalModal.Confirm(longText, Close, UIModalGeneralPurposeFlags.Caution);
		} else {
			Close(true);
		}
	}
	public void Close(bool flg) {
		if( flg) {
			m_PanelManager.PanelChangeByIndex( (int)PartyViewUiBase.EMListPanelIndex.LISTPANEL_AVATAR_TOP);
		}
	}

	public void Tutorial() {
		if( MLTutorialManager.bTutorial) {

		}
	}
}
