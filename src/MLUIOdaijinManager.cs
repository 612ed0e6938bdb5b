using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 大尽カットイン再生システム
/// </summary>
public class MLUIOdaijinManager : MonoBehaviour
{
	public UIPanel m_Panel;

	/// <summary>
	/// ランク (the course numbers of bar/exec_odaijin: 1 pine, 2 bamboo, 3 plum)
	/// </summary>
	public enum RANK
	{
		PINE = 1,
		BAMBOO,
		PLUM,
	}



	public UIMovieClipBehaviour m_McOdaijin;							// カットイン本体

	public TweenAlpha m_TweenAlpha;										// フェードアニメーション

	private SimpleStateMachine m_StateMachine;

	private UIModalManager m_ModalManager;

	private readonly string m_FolderName = "11_bar";

	private readonly string m_PlumName = "s_mc_odaijin01";				// 梅のカットイン名
	private readonly string m_BambooName = "s_mc_odaijin02";			// 竹のカットイン名
	private readonly string m_PineName = "s_mc_odaijin03";				// 松のカットイン名

	/// <summary>
	/// Compared against RANK values (the course number); a rank that matches none leaves the name
	/// empty.
	/// </summary>
	private int m_Rank = 1;

	public int m_OdaijinGold { get; private set; }						// 大尽のゴールド額

	public System.Action m_PlayEndCallBack;								// 演出終了後のコールバック


	// Use this for initialization
	void Awake()
	{
		if( null == m_ModalManager )
		{
			// Throws if no object named "Modal Manager" is in the scene.
			m_ModalManager = GameObject.Find( "Modal Manager" ).GetComponent<UIModalManager>();
		}

		m_Panel.alpha = 0;
	}

	// Use this for initialization
	void Start()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
    }
	
	// Update is called once per frame
	void Update()
	{
		m_StateMachine.Update();
	}


	void OnDestroy()
	{}


	// 再生開始
	public void OdaijinStart( int i_Rank, int i_OdaijinGold = 0 )
	{
		m_OdaijinGold = i_OdaijinGold;
		m_Rank = i_Rank;
		// Replaces any callback set before, so the gold alert always ends the cut-in.
		m_PlayEndCallBack = _endModal;                                  // 終了時のコールバックをセット

		// Released only in _endModal, after the clip has played out.
		InteractionBlocker.Start();
		LoadOdaijinSwf();

		m_TweenAlpha.PlayForward();
	}



	private void _wait( bool i_bFirst )
	{

	}



	/// <summary>
	/// おだいじんスワフ読み込み
	/// </summary>
	private void LoadOdaijinSwf()
	{
		string name = string.Empty;

		// 大尽ランクによって画像とSEを変更
		switch( m_Rank )
		{
		case (int)RANK.PINE:
			name = m_PineName;
			break;
		case (int)RANK.BAMBOO:
			name = m_BambooName;
			break;
		case (int)RANK.PLUM:
			name = m_PlumName;
			break;
		}

		// Swfと再生終了時のコールバックを送る
		m_McOdaijin.LoadFromAssetBundle( m_FolderName, name,
		() =>
		{
			// 再生開始
			m_McOdaijin.Play();

			// 再生終了を待つ
			UniSwf.instance.StartCoroutine( Wait( m_PlayEndCallBack ) );

			// SE再生
			switch( m_Rank )
			{
			case (int)RANK.PINE:
				AudioManager.PlaySE( "se_083" );
				break;
			case (int)RANK.BAMBOO:
				AudioManager.PlaySE( "se_082" );
				break;
			case (int)RANK.PLUM:
				AudioManager.PlaySE( "se_081" );
				break;
			}
		});
	}


	/// <summary>
	/// 終了時間待機
	/// </summary>
	private IEnumerator Wait( System.Action callback )
	{
		// Duration is frame count divided by the target frame rate; 120 frames at 30 fps gives 4
		// seconds. A targetFrameRate of -1 gives a negative wait, which ends at once.
		float waitSec = ((pumpkin.swf.MovieClipPlayer)m_McOdaijin.movieClipBehaviour.movieClip).getTotalFrames() / (float)Application.targetFrameRate;

		yield return new WaitForSeconds( waitSec );

		if( null != callback )
		{
			// 渡されたコールバックを実行（フロアではウィンドウ表示
			callback();
		}
	}


	/// <summary>
	/// おだいじんのゴールド額を表示する
	/// </summary>
	private void _endModal()
	{
		// 操作停止を解除
		InteractionBlocker.End();

		// アラートの表示
		var text = "みんな！たいへんだ！\nこの方が" + m_OdaijinGold + "Gも\nおごってくださるそうだぜ！\nこれで、朝までどんちゃんさわぎだ！";
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert( text,
		() => {
			// フェードアウト
			m_TweenAlpha.PlayReverse();
        });
    }
}
