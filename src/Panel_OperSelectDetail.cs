/*
 * Shows one operator's details. On show it takes the operator master record and tutorial panel
 * from extra data, fills the name, type, voice actor and profile labels and sets the decide
 * button, then loads the character animation from an asset bundle and marks the panel ready once
 * it is placed and playing. Initialize supplies the panel manager, back panel, selection panel and
 * tool id that the buttons use. Decide opens the same selection modal as the list panel, back
 * returns the record to the selection panel, and the voice button plays one of three clips.
 */
using UnityEngine;

public class Panel_OperSelectDetail : ML_UIPanelBase {
	
	public class ExDataSet
	{
		public NR_parts_mst_operator m_MstOper;
		public Tutorial_OperSelect m_TutorialOperSelect;
	}

	SimpleStateMachine m_StateMachine;
	
	private ML_PanelManager		m_PanelManager = null;
	private GameObject			m_BackPanel	   = null;
	private GameObject			m_OperSelectPanel = null;
	
	private NR_parts_mst_operator m_MstOper = null;

	private Tutorial_OperSelect m_TutorialOperSelect = null;
	
	public UICharaMovieClipBehaviour m_CharaMC;		// キャラクターMCコンポーネント
	public OperSelectModalController m_SelectModalCont;	// 選択モーダル制御コンポーネント
	
	public UILabel m_TxName;
	public UILabel m_TxType;
	public UILabel m_TxVC;
	public UILabel m_TxProfile;
	
	public UIButton m_BtnDecide;
	
	private readonly string CHARA_SWF_PATH = "99_resouse";
	private bool m_bPlayVoice = false;
	private long m_UserToolId = -1;				// バトルを呼んだ、ツールの世代ID
	
	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		m_StateMachine.Update();
		
		//---------------------------------------------------
		// ジョグボイスが終了しているか
		//---------------------------------------------------
		if( m_bPlayVoice )
		{
			// m_bPlayVoice tracks whether the voice-button clip is still playing and is cleared on
			// the first frame AudioManager reports silence.
			if( false == AudioManager.IsPlayVoice() )
			{
				m_bPlayVoice = false;
			}
		}
		
	}
	
	private void OnDestroy()
	{
	}
	
	//===========================================================================
	// パネル起動処理
	//===========================================================================
	protected void _beforeShowPanel( bool i_bFirst )
	{
		// 回収したオペーレーターデータ
		if( null != m_ExData )
		{
			var exData		= m_ExData as ExDataSet;
			
			m_MstOper 		= exData.m_MstOper;
			m_TutorialOperSelect = exData.m_TutorialOperSelect;
			
			m_TxName.text	= m_MstOper.name;			
			m_TxType.text	= "タイプ:" + m_MstOper.category;		
			m_TxVC.text		= "CV:" + m_MstOper.cv;		
			m_TxProfile.text = m_MstOper.profile;
		}
		if( null != m_BtnDecide ){
			// Outside the main tutorial the button is disabled when this operator is already the
			// user's current one; during the tutorial it is always enabled.
			if( false == MLTutorialManager.bMainTutorial && 
				Global.param.user.user_detail.operator_id == m_MstOper.operator_id
			){
				m_BtnDecide.isEnabled = false;
			}
			else{
				m_BtnDecide.isEnabled = true;
			}
		}
		

		m_StateMachine.Goto( _charaLoad );
	}
	
	// パネル破棄時処理
    protected void _beforeShutPanel( bool i_bFirst )
    {
		_endRady();
		m_StateMachine.Goto( _wait );
    }
	
	
	//===========================================================================
	// 
	// パネル表示後
	// 
	//===========================================================================
	// IN直後
	[HideInInspector]
	public void AfertHide()
	{
	}
	

	protected void _charaLoad( bool i_bFirst )
	{
		// 受信した選択ID
		// リソースから対象のスプライトを表示
		m_CharaMC.LoadFromAssetBundle( CHARA_SWF_PATH, m_MstOper.file_name, () =>
		{
			// 位置をづらす
			m_CharaMC.gameObject.transform.localPosition = new Vector3( -190.0F, m_CharaMC.gameObject.transform.localPosition.y, m_CharaMC.gameObject.transform.localPosition.z );
			
			m_CharaMC.LoadEndInit( MLAdvManager.CharaKind.Operator );
			m_CharaMC.Play();
			_endRady();
		});
		// Idles immediately; readiness is signalled from the load callback.
		m_StateMachine.Goto( _wait );
	}
	
	
	////////////////////////////////////////////
	/// UIButtonMessage
	////////////////////////////////////////////
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );
		base.StartPanel();
		
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );
		
		base.ShutPanel();
		
	}
	
	// データ初期化
	[HideInInspector]
	public void Initialize( ML_PanelManager i_PanelManager, GameObject i_BackPanel, GameObject i_OperSelectPanel, long i_UserToolId = -1 )
	{
		m_PanelManager	 = i_PanelManager;
		m_BackPanel		 = i_BackPanel;
		m_OperSelectPanel = i_OperSelectPanel;
		m_UserToolId = i_UserToolId;
	}
	
	////////////////////////////////////////////////////////////////////////////
	// 
	// Click時couroutine
	// 
	////////////////////////////////////////////////////////////////////////////
	public void OnDecideClick(){
		m_SelectModalCont.Open( m_MstOper.operator_id,
						( bool res ) =>
						{
							if( res )
							{
								if( MLTutorialManager.bMainTutorial ){
									m_TutorialOperSelect.CompleteOperatorSelect();
								}
								else{
									m_PanelManager.PanelChangeByGameObject( m_BackPanel, false );
								}
							}
						}, m_UserToolId
		);
	}
	public void OnBackClick(){
		
		// Hands the record back so Panel_OperSelect centers its drum list on this operator on the
		// next show.
		m_OperSelectPanel.GetComponent<Panel_OperSelect>().m_ExData = m_MstOper;
		
		m_PanelManager.PanelChangeByGameObject( m_OperSelectPanel, false );
	}
	
	public void OnVoiceClick(){
		
		// Random.Range with int bounds excludes the upper bound, so rand is 0, 1 or 2 and each
		// case picks one of the three clips.
		int rand = Random.Range( 0, 3 );
		
		string setId = string.Empty;
		switch( rand )
		{
			case 0: setId = m_MstOper.voice_file_1;		break;
			case 1: setId = m_MstOper.voice_file_2;		break;
			case 2: setId = m_MstOper.voice_file_3;		break;
		}
		
		m_bPlayVoice = true;
		AudioManager.PlayVoice( setId, true );
	}
	
	
}
