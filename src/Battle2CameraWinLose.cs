/*
 * Runs the camera's win or lose result shot. An animation on this object moves a reference point,
 * and a LateUpdate callback places the current camera from that point and aims it at a body part
 * of the winner or loser. When the clip ends, the callback is cleared and the camera orbits around
 * the world up axis: about the origin for a win, and about the loser's body part for a loss.
 * START_WIN or START_LOSE needs Start to have created the state machine, and the round controller
 * must already hold a winner or loser.
 */
using UnityEngine;
using Battle2;

//カメラのリザルト演出
public class Battle2CameraWinLose : MonoBehaviour
{
	//==========================================
	// public
	//==========================================
	
	public void START_WIN()
	{
		m_sm.Goto( S_PLAYWIN_BEGINNING );
	}

	public void START_LOSE()
	{
		m_sm.Goto( S_PLAYLOSE_BEGINNING );
	}


	//==========================================
	// Unityイベント
	//==========================================

	void Start()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto( S_IDLE );
	}
	
	void Update()
	{
		m_sm.Update();
	}

	void LateUpdate()
	{
		// Runs after the animation has been applied for the frame, so the camera follows this
		// frame's animated position.
		if ( m_lateUpdateFunc != null ) 
		{
			m_lateUpdateFunc();
		}
	}
	//==========================================
	// private
	//==========================================
	
	SimpleStateMachine	m_sm;
	/// <summary>
	/// Set while a result clip plays and cleared when it ends, which hands control to the rotating
	/// state.
	/// </summary>
	System.Action		m_lateUpdateFunc = null;
	float				m_target_ypos;
	float				m_speed;
	GameObject			m_lookAtObj; //モデルによって呼び方が違うので取っとく
	/// <summary>
	/// Used only when m_lookAtObj is null. The bone-search branch does not reset it, so it keeps
	/// its previous value, which starts at zero.
	/// </summary>
	float				m_lookAtHight; //specifyされていた場合そっちをつかう.
	
	//1秒あたりの移動距離(degree)
	float				m_winspeed
	{
		get
		{
			return	Battle2Util.Get_CameraScenarioSetting().win_speed;
		}
	}

	float				m_losespeed
	{
		get
		{
			return	Battle2Util.Get_CameraScenarioSetting().lose_speed;
		}
	}

	Camera				m_cam{ get{ return	Battle2Coordinator.V.m_camMan.m_curCam; } }
		
	void S_IDLE( bool bFirst )
	{
	}

	Vector3	m_lookAtPos
	{
		get
		{
			// A found bone takes priority; otherwise the winner's root position passed through
			// Affect_Y with m_lookAtHight is used.
			if ( m_lookAtObj != null )
			{
				return	m_lookAtObj.transform.position;
			}

				//タグみたいなもの
			return	Battle2Coordinator.V.m_roundcntl.m_winner.m_charaData.gobj.transform.position.Affect_Y( m_lookAtHight );
		}
	}

	void S_PLAYWIN_BEGINNING( bool bFirst )
	{
		if ( bFirst )
		{
			string body = Battle2Coordinator.V.m_roundcntl.m_winner.m_charaData.bodyType.ToString();
			// Looks up a per-body-type entry by comparing the body type's enum name with each
			// entry's model string.
			var data = System.Array.Find( Battle2Util.Get_CameraScenarioSetting().win_cam_positons,
			                        ( Battle2CameraScenarioSetting.WinCamPosition i ) =>
			                        {
				return	i.model == body;
			} );
			if ( data != null && data.height != 0.0f ) //0.0はあきらかに間違っているので無視する
			{
					//決められたポジションが会った場合それにするかもしれない
				m_lookAtObj = null;
				m_lookAtHight = data.height;
			}else
			{
				// Searches first for a child whose name contains _AC_a, then for one containing
				// Head. If neither exists, the height-based position in m_lookAtPos is used.
				m_lookAtObj = HierarchyUtility.FindGameObjectContains( Battle2Coordinator.V.m_roundcntl.m_winner.m_charaData.gobj.transform , "_AC_a" );
				if ( m_lookAtObj == null )
				{
					//_ACでやつがミツからなかった場合Headでやってみる
					m_lookAtObj = HierarchyUtility.FindGameObjectContains( Battle2Coordinator.V.m_roundcntl.m_winner.m_charaData.gobj.transform , "Head" );

				}
			}

			m_target_ypos = Battle2Util.Get_CameraScenarioSetting().win_hight;

			MLDebug.Action( ()=>
			{
				Battle2DbgGUI.V.LogCam( "BATTLERESULT_WIN" , "生アニメ再生" );
			} );
			
			animation.Play( "BATTLERESULT_WIN" );
			m_lateUpdateFunc = () =>
			{
					//table上昇に応じて.
				m_cam.transform.position = transform.localPosition + ( Vector3.up * m_target_ypos );
				m_cam.transform.LookAt( m_lookAtPos );
			};
		}else
		{
			// Polled every frame; the orbit begins on the frame after the clip stops.
			if ( animation.isPlaying == false )
			{
				//終了したら回る
				m_lateUpdateFunc = null;
				m_speed = m_winspeed;
				m_sm.Goto( S_PLAY_ROTATING_WIN );
			}
		}
	}

	void S_PLAY_ROTATING_WIN( bool bFirst )
	{
		if ( bFirst )
		{
			return;
		}
		
		// Orbits the world origin by win_speed degrees per second. With a speed of 30 and a 0.02 s
		// frame that is 0.6 degrees per frame, or a full circle in 12 s.
		m_cam.transform.RotateAround( Vector3.zero , Vector3.up , m_winspeed * Time.deltaTime );

	}
	
	void S_PLAYLOSE_BEGINNING( bool bFirst )
	{
		if ( bFirst )
		{
			//敗者は回らないけど回るよー
			m_lookAtObj = HierarchyUtility.FindGameObjectContains( Battle2Coordinator.V.m_roundcntl.m_loser.m_charaData.gobj.transform , "Spine1" );
			if ( m_lookAtObj == null )
			{
					//Spine1が見つからなかった場合Spineでやってみる
					m_lookAtObj = HierarchyUtility.FindGameObjectContains( Battle2Coordinator.V.m_roundcntl.m_loser.m_charaData.gobj.transform , "Spine" );

			}

			MLDebug.Action( ()=>
			{
				Battle2DbgGUI.V.LogCam( "BATTLERESULT_LOSE" , "生アニメ再生" );
			} );
			animation.Play( "BATTLERESULT_LOSE" );
			m_lateUpdateFunc = () =>
			{
					//table下降に応じて.
				m_cam.transform.position = transform.localPosition;
				Vector3	lookat = m_lookAtObj != null ? m_lookAtObj.transform.position : Vector3.zero;
				m_cam.transform.LookAt( lookat );
			}
			;
		}else
		{
			if ( animation.isPlaying == false )
			{
				//終了したら回る
				m_lateUpdateFunc = null;
				m_speed = m_losespeed;
				m_sm.Goto( S_PLAY_ROTATING_LOSE );
			}
		}
	}

	void S_PLAY_ROTATING_LOSE( bool bFirst )
	{
		if ( bFirst )
		{
			return;
		}
		Vector3	lookat = m_lookAtObj != null ? m_lookAtObj.transform.position : Vector3.zero;
		// Unlike the win orbit, this one turns about the loser's body part. The position is
		// re-read every frame, so the orbit follows the model.
		m_cam.transform.RotateAround( lookat , Vector3.up , m_losespeed * Time.deltaTime );
	}
	//==========================================
	// internal
	//==========================================

}
