/*
 * The lab scene controller. _start resets the fade and starts a state machine, which _update steps
 * each frame. The states wait for the user record, reload avatar and tank data, show the lab
 * background, and open the first panel. That panel is Revive or Repair when
 * Global.commParam.ShotCutOrder requests one; after use the order is cleared. Once that panel's
 * order is complete, the scene plays the BGM, fades in, opens the shutter and idles in
 * _sceneUpdate. ShowHeaderFooder and HideHeaderFooder route the header and footer completion
 * callbacks to Show or Hide on the panel controllers.
 */
using UnityEngine;

public class LaboScene: MLSceneBase
{
	[SerializeField]
	private ML_PanelManager m_PanelManager = null;
	
	// モーダルマネージャ。
	[SerializeField]
	public UIModalManager m_ModalManager = null;
	
	// Bgマネージャ。
	[SerializeField]
	public UIBgManager m_BgManager = null;
	
	private SimpleStateMachineWaitCnt	m_StateMachine;
	
	MLLaboPanelManager.Panel_Kind m_start_panel;

	[Header("Modal")]
	public GarageModalTicket m_mo_ticket_check;	
	public Panel_Header m_Header;
	public Panel_Footer m_Footer;
	
	// Panelマネージャー。
	public ML_PanelManager panelManager { get { return m_PanelManager; } }
	
	// モーダルマネージャ。
	public UIModalManager modalManager { get { return m_ModalManager; } }
	
	// Bgマネージャ。
	public UIBgManager bgManager { get { return m_BgManager; } }

	protected override  void _awake() {
	}	

	protected override  void _start() {
		FadeObject.FadeReset(false);
		
		m_StateMachine		= new SimpleStateMachineWaitCnt();
		m_StateMachine.Goto(_sceneInit);
		
	}
	
	protected override  void _update(float i_DeltaTime) {
		m_StateMachine.Update();
	}
	
	protected override  void _destroy() {
	}

	void _wait(bool i_IsFirst){
	}
	// --------------------------------------------------
	// ゲームの初期化。
	// --------------------------------------------------
	void _sceneInit(bool i_IsFirst) {
		// The state stays here, checking each frame, until the user record exists.
		if(Global.param.user.user == null ){
			return;
		}

		//まだログイン報酬応答中かもしれないが、対処しない。
		
		m_StateMachine.Goto(_sceneinitWait);
	}
	void _sceneinitWait(bool i_IsFirst){
		if(i_IsFirst){
			//ヘッダーフッダーの初期化
			m_Footer.SetSceneState(Panel_Footer.SCENE.ControlRoom);

			// アバターのローカルデータを最新化。 
			AvatarDataUtil.Instance.LoadAllUserData();
			TankDataUtil.Instance.LoadAllUserData(null);
				
			// 背景表示。				
			bgManager.DisplayBg(UIBgManager.BgKind.bg08_labo01, null);
			
			switch(Global.commParam.ShotCutOrder) {
				case ShotCutKind.Labo_Resuscitation:
					m_start_panel = MLLaboPanelManager.Panel_Kind.Revive;
					break;
				case ShotCutKind.Labo_Repair:
					m_start_panel = MLLaboPanelManager.Panel_Kind.Repair;
					break;
				default:
					m_start_panel = MLLaboPanelManager.Panel_Kind.Top;
					break;
			}
			// Panel_Kind values are used as panel indexes, so Top is 0, Revive 10 and Repair 11.
			m_PanelManager.ShowPanel((int)m_start_panel, true);
			// The order is cleared right after use, so a later entry opens on Top unless a new
			// shortcut is set.
			Global.commParam.ShotCutOrder = ShotCutKind.None;
		}else {
			// Polls the same index that was passed to ShowPanel until the panel manager reports
			// its order complete.
			if(m_PanelManager.IsOderCompByIndex((int)m_start_panel)){
				// 遷移開始。
				m_StateMachine.Goto(_sceneBegin);
			}
		}
	}
	
	// --------------------------------------------------
	// ゲームの遷移開始。
	// --------------------------------------------------
	void _sceneBegin(bool i_IsFirst) {
		if(i_IsFirst){
			// BGM。
			AudioManager.PlayMusic("bgm_004", string.Empty);
			FadeObject.FadeInStart();
			// Sets a wait count of 1 on the machine before the later branch checks the fade.
			m_StateMachine.SetWantCnt(1);
			
		}else{
			// The shutter opens and the scene moves to the empty _sceneUpdate only after the
			// fade-in has finished.
			if(FadeObject.IsFading() == false) {

				Battle2Shutter.OPEN();//シャッターがあけられなかったのでここで念入りに開店させる
				m_StateMachine.Goto(_sceneUpdate);// ロードが完了したらゲームに遷移。
			}
		}
	}
	// --------------------------------------------------
	// ゲーム中。
	// --------------------------------------------------
	void _sceneUpdate(bool i_IsFirst) {
	}

	void _scenePanelWait(bool i_IsFirst){
	}

	/// <summary>
	/// _sceneEndBefore and _sceneChange only chain on, ending in the empty _wait state.
	/// </summary>
	void _sceneEndBefore(bool i_IsFirst){
		m_StateMachine.Goto(_sceneChange);
	}
	void _sceneChange(bool i_IsFirst){
		m_StateMachine.Goto(_wait);
	}
	void OnGUI(){
	}

	//ヘッダーフッダー表示
	public void ShowHeaderFooder(){
		// m_compAction is set before StartPanel, so the callback is in place for that order on
		// both header and footer.
		m_Header.m_compAction = _showOderComp;
		m_Header.StartPanel();
		m_Footer.m_compAction = _showOderComp;
		m_Footer.StartPanel();

	}
	//ヘッダーフッダー隠す
	public void HideHeaderFooder(){
		// Same pattern as ShowHeaderFooder, but the callback hides and ShutPanel starts the order.
		m_Header.m_compAction = _hideOderComp;
		m_Header.ShutPanel();
		m_Footer.m_compAction = _hideOderComp;
		m_Footer.ShutPanel();
	}
	//命令完了後の処理 直接実装することを推奨-------
	void _showOderComp(GameObject i_PanelGo){
		// Panels without an ML_UIPanelControler are skipped.
		ML_UIPanelControler control =  i_PanelGo.GetComponent<ML_UIPanelControler>();
		if(null != control)
		{
			control.Show();
		}
	}
	void _hideOderComp(GameObject i_PanelGo){
		ML_UIPanelControler control =  i_PanelGo.GetComponent<ML_UIPanelControler>();
		if(null != control)
		{
			control.Hide();
		}
	}
	//命令完了後の処理 直接実装することを推奨 ここまで------
}
