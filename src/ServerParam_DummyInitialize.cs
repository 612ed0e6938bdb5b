/*
 * Runs a minimal server startup as a component-driven state machine. The sequence is base start
 * request, master data download, login, push settings for a newly created user only, then the end
 * state. Start enters the first state and Update ticks the machine every frame. Each state acts
 * only on entry and moves on from its request's callback. At the end the optional callback passed
 * to Init is invoked and the component removes itself.
 */
using UnityEngine;

/// <summary>
/// メンテナンスで終了したタイトル画面とかで最低限のデータを取りたいときに使う
/// </summary>
public class ServerParam_DummyInitialize : MonoBehaviour {

	private SimpleStateMachineExtend	m_sm;

	private System.Action m_init_end_callback;

	public void Init(System.Action i_init_end_callback)
	{
		m_init_end_callback = i_init_end_callback;
	}

	void Start () 
	{
		m_sm = new SimpleStateMachineExtend();
		m_sm.Goto( S_WAIT );
	}

	void Update () 
	{
		m_sm.Update();
	}

	/// <summary>
	/// Does nothing but move on when first entered, so the first request starts from the machine's
	/// own tick.
	/// </summary>
	void S_WAIT( bool bFirst )
	{
		if( bFirst ){
			m_sm.Goto( S_START );
		}
	}

	void S_START(bool bFirst)
	{
		if(!bFirst) {
			return;
		}

		// 通信START
		var req = new NReq_base_start();
		req.start( (res)=>{
			m_sm.Goto( S_GET_MASTER_DATA );
		});
	}
	
	void S_GET_MASTER_DATA(bool bFirst)
	{
		if(!bFirst) {
			return;
		}

		// マスターデータ取得
		RequestMasterData.StartRequest( ()=>{

			m_sm.Goto( S_LOGIN );
		});
	}

	void S_LOGIN( bool bFirst )
	{
		if( !bFirst ){
			return;
		}
		
		// DeviceToken作成
		Global.param.CreateDeviceToken();
		
		// デバイスIDが無い場合は新規ユーザーとしてサーバーから作成してもらう
		int bCreateUser = 0;
		string deviceId = Global.param.GetDeviceId();
		// When a config entry supplies a non-empty device id, it replaces the stored one and is
		// saved. If the id is still empty, a new one is created and the login asks the server to
		// create a user.
		if( Global.commParam.IsExistConfig( "DEVICE_ID_559", "559" ) )
		{
			string config_deviceid = System.Convert.ToString( Global.commParam.metal_config_data["DEVICE_ID_559"] );
			if( !string.IsNullOrEmpty( config_deviceid ) )
			{
				Global.param.SaveDeviceId( config_deviceid );
				deviceId = config_deviceid;
			}
		}
		
		if( string.IsNullOrEmpty(deviceId)) {
			deviceId = Global.param.CreateDeviceId();

			bCreateUser = 1;
		}
		
		Global.param.RequestLogin( bCreateUser, 
			(res)=>{
				
				// Only a newly created user goes on to push settings; an existing user finishes
				// right after login.
				if(bCreateUser != 1) {
					m_sm.Goto( S_END );
				}else{
					m_sm.Goto( S_SETTINGPUSH );
				}
			}
		);
	}

	void S_SETTINGPUSH( bool bFirst )
	{
		if( !bFirst ){
			return;
		}

		// 通知設定
		var req = new NReq_user_set_push();
		int push_permit = 0;
		int push_withtank = 0;
		push_permit = 1;	// とりあえず0だと遅延通知がエラーになるみたいなので請求とき1
		push_withtank = 1;
		req.start(
			push_permit, 
			push_withtank, 
			Global.param.device_token, 
			(res)=>{
				m_sm.Goto( S_END );
			}
		);
	}
	
	/// ダミー初期化終了
	void S_END( bool bFirst )
	{
		if( bFirst ){
			// 初期化終了コールバック
			if(m_init_end_callback != null) {
				m_init_end_callback();
			}
			// Destroy(this) removes only this component; the GameObject stays.
			GameObject.Destroy( this );
		}
	}
}
