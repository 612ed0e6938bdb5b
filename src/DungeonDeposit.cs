/*
 * Runs a treasure deposit through a state machine that Init must create before Update runs, since
 * Update ticks m_sm directly. Init stores the TDMData, binds its signal, spawns the hidden
 * treasure effect and a disabled 10-unit trigger box, and starts in S_APPEAR if the data is
 * already marked found, otherwise S_HIDE. FoundByDetector moves a hidden deposit to S_APPEAR,
 * which shows the effect and radar mark, marks it found and saves the player position and restore
 * data. EMERGE moves an appeared deposit to S_EMERGE, which deactivates the object and marks it
 * opened.
 */
using UnityEngine;

public class DungeonDeposit : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////
	//メンバ・変数
	////////////////////////////////////////////////////////////////////////
	
   	private SimpleStateMachine	m_sm;
	private GameObject			m_effect;
	private BoxCollider			m_bc;
	
	[SerializeField]
	private DungeoonRoomProfile.TDMData		m_data;

	////////////////////////////////////////////////////////////////////////
	//アクセス
	////////////////////////////////////////////////////////////////////////
	
	public void	SetTDMData( DungeoonRoomProfile.TDMData _data )
	{
		m_data	= _data;
	}
	public DungeoonRoomProfile.TDMData	TDMData{
		get {
			return	m_data;
		}
	}



	////////////////////////////////////////////////////////////////////////
	//メソッド
	////////////////////////////////////////////////////////////////////////
	
	//-------------------------------
    // 初期化
    //-------------------------------
    void	Start()
    {
    }

    // 毎フレーム実行される処理------------
    void	Update()
	{
		m_sm.Update();
	}
	

	/// <summary>
	/// 初期化 引数はmainで管理する為の変数を渡してください
	/// </summary>
	public void		Init( CtrlSignal _signal, ref DungeoonRoomProfile.TDMData _data )
   {
		// m_sm is created only once, but every Init call spawns a new effect and adds another
		// BoxCollider.
		if( m_sm == null )
		{
		    m_sm	= new SimpleStateMachine();
		}
		
		// TDMData is null-checked, so it is a reference type; m_data shares the caller's object,
		// and the is_find and is_open changes below show up in the caller's data.
		m_data	= _data;
		m_data.SetSignal(_signal);
		
		m_effect = (GameObject)Instantiate( Resources.Load("Effects/06_battle/fx_treasure00") );
        m_effect.transform.parent = this.transform;
        m_effect.transform.localPosition = Vector3.zero;
        m_effect.SetActive(false);
		
		m_bc = this.gameObject.AddComponent<BoxCollider>();
        m_bc.size = Vector3.one * 10f;
        m_bc.isTrigger = true;
        m_bc.enabled = false;

    	//上のシーンから持ってきたか
    	if( m_data.is_find == true )
    	{
		    m_sm.Goto( S_APPEAR );
    	}
    	else
    	{
		    m_sm.Goto( S_HIDE );
    	}
	}

	//地図に表示するかしないか
	public void	ShowRadar(bool _bDisp)
	{
		// Without data there is no signal to update, so the call does nothing.
		if( m_data == null )
			return;
		m_data.GetSignal().Disp( _bDisp );
	}
	//-----------
	//隠れてる時
	//-----------
	private	void	S_HIDE(bool bFirst)
	{
		if (bFirst) {
		}
	}
	//-----------
	//現れる時
	//-----------
	private	void	S_APPEAR(bool bFirst)
	{
		if (bFirst) {
            AudioManager.PlaySE("se_040");
			m_effect.SetActive(true);
			ShowRadar(true);
			
			
			//プレイヤーの位置・回転保存

            if( m_data != null )
            {            
				m_data.is_find = true;
			    DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();

				//復帰
				DungeonRestore.Save();
			}
			m_bc.enabled = true;
		}
	}
	//-----------
	//ゲットした後潜る時
	//-----------
	private	void	S_EMERGE(bool bFirst)
	{
		if (bFirst) {
			m_effect.SetActive(false);
			// Deactivating the object stops this component's Update, so the state machine is not
			// ticked again unless the object is reactivated.
			gameObject.SetActive(false);
			if( m_data != null )
			{
				m_data.is_open = true;
				DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();

				//復帰
				DungeonRestore.Save();
			}
		} else {
			if( m_data.is_open == true ){

				DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();

				//復帰
				DungeonRestore.Save();
				m_sm.Goto( S_END );
			}
		}
	}
	//-----------
	//終了時
	//-----------
	private	void	S_END(bool bFirst)
	{
		if (bFirst) {
		}
	}

	
	public void FoundByDetector()
	{
		// When the debug GUI exists and the player's detector mode is NONE, the detection is
		// ignored.
		if( DungeonDebugGUI2.V && DungeonDebugGUI2.V.m_player.m_detectorRader.m_mode == DungeonDetector.Mode.NONE ){
			//取得中捜索で見つけない
			return;
		}
		// Only a hidden deposit reacts; repeated detections in any other state do nothing.
		if( this.m_sm.CheckState( S_HIDE )){
			this.m_sm.Goto(S_APPEAR);
		}
	}
	private void	EMERGE() {
		if( this.m_sm.CheckState( S_APPEAR )){
			this.m_sm.Goto(S_EMERGE);
		}
	}
	

}
