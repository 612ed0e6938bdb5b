/*
 * Party menu panel: each StartPanel re-initialises the tutorial and recounts the user's own
 * characters for the remaining-slot and count labels, and its button handlers switch the panel
 * manager to the making, list, creation or deletion panels or leave the scene. StartPanel and
 * ShutPanel queue a preparation step on the state machine, which calls _endRady and returns to
 * _wait.
 */
using UnityEngine;

public class PartyMainMenu : ML_UIPanelBase
{
	public ML_PanelManager	m_PanelManager;			// 自分をコントロールしてるPanelManager
	public UILabel			characterMakeLabel;
	public UILabel			characterDaleteNumLabel;
	public UIButton			teamButton;
	public PartyTutorialControl tutorial;

	private int				characterNum;
	//ステートマシン
	private	SimpleStateMachine	m_StateMachine;
	
	
	//**************************************************
	//MonoBehaviourイベント
	private void Awake()
	{
		//ステートマシン初期化
		if(null == m_StateMachine){
			m_StateMachine = new SimpleStateMachine();
		}
		
		//待機状態へ
		m_StateMachine.Goto( _wait );

	}
	//アップデート
	private void Update()
	{
		if(m_StateMachine != null)
		{
			//ステートマシンアップデート
			m_StateMachine.Update();

		}	
	}
	
	
	//パネルの処理
	// パネル起動
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );

		base.StartPanel();
	}
	
	//パネル終了
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );

		base.ShutPanel();
	}

	//パネル開き準備
	protected void _beforeShowPanel(bool i_bFirst)
	{
		//初期化
		Init();

		_endRady();
		m_StateMachine.Goto( _wait );


	}
	
	//パネル閉じ準備
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto( _wait );
	}

	//通常処理
	public void Init()
	{

		// チュートリアル初期化
		if( null != tutorial ){
			tutorial.Init();
		}

		CharacterNumUpdate();
	}
	
	//前のシーンに戻る
	public void Back()
	{
		// With no recorded previous scene, falls back to MyPageScene.
		if( string.IsNullOrEmpty( MLSceneManager.GetBackSceneName() ) ){
			MLSceneManager.ChangeScene ( "MyPageScene" );
		} else {
			MLSceneManager.BackScene();
		}
	}
	
	// 遷移関数
	// パーティメイキングへ
	public void ViewPatyMaking()
	{
		m_PanelManager.PanelChangeByIndex( (int)MLPartyPanelManager.Panel_Kind.PartyMakingUi, false );
	}
	
	// 戦車アバター一覧
	public void ViewAvatarTankList()
	{
		m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.CharacterListView , false);
	}
	
	// キャラ作成へ
	public void ViewAvatarMaking()
	{
		m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.CharacterMakeMain , false);
	}
	// キャラ削除へ
	public void ViewAvatarDelete()
	{
		// Deletion opens only when TGSManager.IsTGS() is false; otherwise the tap does nothing.
		if( !TGSManager.IsTGS() ){
		m_PanelManager.PanelChangeByIndex((int)MLPartyPanelManager.Panel_Kind.CharacterDalete , false);
		}
	}

	private void CharacterNumUpdate()
	{
		NR_parts_user_detail uColection = Global.param.user.user_detail;

		characterNum = 0;
		// キャラ編成済み人数の計算
		if( null != Global.param.user.user_character_list ){
			System.Collections.Generic.List<NR_parts_user_character> characterList
				= new System.Collections.Generic.List<NR_parts_user_character>(Global.param.user.user_character_list.Values);
			foreach (NR_parts_user_character chara in characterList )
			{
				// Counts only the user's own characters, those whose helper_user_id is 0; null
				// entries and helpers are skipped, e.g. three own plus one helper gives 3.
				if (chara != null && chara.helper_user_id.Equals(0L)){
					characterNum++;
				}
			}
		}

		//キャラクター＋の数
		string makeNum =  "あと" + (uColection.character_max - characterNum ).ToString() + "人";
		//キャラクターの数
		string daleteNum = characterNum.ToString() + "/" + (uColection.character_max).ToString().ToString();

		// With character_max 10 and 3 characters the labels read "あと7人" and "3/10".
		characterMakeLabel.text = makeNum;
		characterDaleteNumLabel.text = daleteNum;
		
		// Party making needs at least one own character.
		teamButton.isEnabled = ( 0 < characterNum ) ? true : false;
	}

}
