/*
 * Starts the party scene in steps run by the state machine from _update: fade in first, then
 * reload the user's avatar and tank data, play music and open the formation or main menu panel. It
 * then waits for the panel manager to report the main menu index complete before moving to the
 * idle _sceneUpdate step.
 */
using UnityEngine;

/// <summary>
/// ハンターオフィスのシーン.
/// </summary>
public class PartyScene : MLSceneBase {
	[SerializeField]
	private MLPartyPanelManager m_PanelManager;
	[SerializeField]
	private UIModalManager		m_ModalManager;
	private SimpleStateMachineWaitCnt m_StateMachine;


	//==============================================================
	// アクセサ.
	//==============================================================
	public MLPartyPanelManager panelManager {
		get{ return this.m_PanelManager; }
	}
	
	public UIModalManager modalManager {
		get{ return this.m_ModalManager; }
	}
	

	//==============================================================
	// 関数.
	//==============================================================

	/// <summary>
	/// awake.
	/// </summary>
	protected override void _awake() {
		
	}
	
	/// <summary>
	/// start.
	/// </summary>
	protected override void _start() {
		// フェード初期化なし.
		FadeObject.FadeReset( false );

		this.m_StateMachine = new SimpleStateMachineWaitCnt();

		// シーン開始の初期状態にする.
		this.m_StateMachine.Goto( this._sceneInit );
		
	}

	
	/// <summary>
	/// update.
	/// </summary>
	protected override void _update( float i_DeltaTime ) {
		this.m_StateMachine.Update();
	}

	
	/// <summary>
	/// 破棄時.
	/// </summary>
	protected override void _destroy() {

	}
	
	/// <summary>
	/// 待機.
	/// </summary>
	private void _wait( bool i_IsFirst ) {
		
	}
	
	/// <summary>
	/// シーンの初期ステートマシンの参照先になる.
	/// </summary>
	private void _sceneInit( bool i_IsFirst ) {
		// The first call starts the fade; later calls poll until it ends, and only then are data
		// loaded and a panel shown.
		if( i_IsFirst == true ) {

			FadeObject.FadeInStart();
			
			// フェードインのためカウントを追加.
			this.m_StateMachine.SetWantCnt( 1 );
			
		} else {

			// フェード中の場合待機.
			if( FadeObject.IsFading() ) return;
			
			this.m_StateMachine.Goto( this._sceneBegin );
		}
		
	}

	
	/// <summary>
	/// シーンの開始を通知する.
	/// </summary>
	private void _sceneBegin( bool i_IsFirst ) {
		// Only the Party_Formation shortcut opens party making directly; every other value opens
		// the main menu.
		if( i_IsFirst == true ) {
			//ユーザーのアバターユーザーの戦車ユーザーの新しい上書き
			AvatarDataUtil.Instance.LoadAllUserData();

			// Avatar and tank user data are reloaded on each scene entry, before any panel is
			// shown.
			TankDataUtil.Instance.IndexDataClean();
			TankDataUtil.Instance.LoadAllUserData();

			//ハンターオフィスBGM
			AudioManager.PlayMusic( "bgm_005" );


			//パーティ編成から
			if( Global.commParam.ShotCutOrder.Equals(ShotCutKind.Party_Formation) )
			{
				//パーティ編成から
				m_PanelManager.ShowPanel((int)MLPartyPanelManager.Panel_Kind.PartyMakingUi );
			} else {
				//パーティメニューから
				m_PanelManager.ShowPanel((int)MLPartyPanelManager.Panel_Kind.PartyMainMenu );
			}
			
			
			

		} else {
			if( m_PanelManager.IsOderCompByIndex( (int)MLPartyPanelManager.Panel_Kind.PartyMainMenu ) == true ) {
				this.m_StateMachine.Goto( this._sceneUpdate );
			}
		}
		
	}

	private void _sceneUpdate( bool i_IsFirst ) {
		
	}
	
	
	/// <summary>
	/// Ends the flow by passing through _sceneChange to the empty _wait step.
	/// </summary>
	private void _sceneEndBefore( bool i_IsFirst ) {
		
	
		this.m_StateMachine.Goto( this._sceneChange );
	}
	
	private void _sceneChange( bool i_IsFirst ) {
		
		this.m_StateMachine.Goto( this._wait );
		
	}
	
	
}
