/*
 * Plays a reward animation clip, optionally with a poster texture and a gold amount printed on it.
 * Play records the clip name, poster and gold, then hands control to a small state machine ticked
 * from Update. When a poster is given, it first loads the texture through an asset bundle manager
 * and then loads the clip. The clip's load callback starts playback, fills the poster, plays a
 * sound picked by clip name and returns to the idle state. Show, Hide and Stop do nothing, and the
 * query methods return false, until the clip has finished loading.
 */
using pumpkin.swf;
using pumpkin.display;
using UnityEngine;

public class MLUIMovieClipReward : MonoBehaviour
{
	public UIMovieClipBehaviour m_mcb;
	private string m_swf_name;
	private string m_poster_name;
	private int m_gold;
	private SimpleStateMachine m_sm;
	private AssetBundleManager2 m_abm;
	private int m_ab_id;
	private Texture m_tx;

	// 定数
	private const string FOLDER_NAME = "13_hunterOffice";
	private const string POSTER_PATH = "Data/NGUI/resouse/poster/image";
	public const string QUEST  = "s_mc_office_questClear";
	public const string TARGET = "s_mc_office_destroyTheTarget";
	public const string WANTED = "s_mc_office_destroyBounty";
	public const string RANKUP = "s_mc_office_rankUp";

	// 数値表示
	private const int DIGIT_MAX	= 7;	// 最大桁数

	// プロパティ

	public bool IsLoading{ get{ return !m_mcb.isLoadingComplete; } }

	//----------------------------------------------------------------
	//----------------------------------------------------------------

	private void Awake()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto( _wait );
		m_abm = new AssetBundleManager2();
	}

	private void Start()
	{
	}

	private void Update()
	{
		m_sm.Update();
	}

	private void OnDestroy()
	{
		if( m_abm != null )
		{
			m_abm.Dispose();
			m_abm = null;
		}
	}

	private void _wait( bool i_bFirst )
	{
	}

	private void _loadTexture( bool i_bFirst )
	{
		if( i_bFirst )
		{
			// With i_bFirst set the texture is requested once; other calls poll until the manager
			// stops loading and then fetch the result by the stored id.
			m_ab_id = m_abm.Request( POSTER_PATH, m_poster_name, false, false );
		}
		else
		{
			// ロード終了待ち
			if( !m_abm.IsLoading() )
			{
				// A result that is not a Texture leaves m_tx null, which later sends the clip
				// callback into the ClearChild branch.
				m_tx = m_abm.GetObject( m_ab_id ) as Texture;
				m_sm.Goto( _loadSwf );
			}
		}
	}

	private void _loadSwf( bool i_bFirst )
	{
		if( i_bFirst )
		{
			m_mcb.LoadFromAssetBundle( FOLDER_NAME, m_swf_name,
				delegate () {

					MovieClip swf = m_mcb.movieClipBehaviour.movieClip;
					m_mcb.Play();
					swf.gotoAndPlay(1);

					// ポスター印刷する。
					if( m_poster_name != string.Empty ){
						// The poster image and the gold digits are filled only when a poster name
						// was given.
						MovieClip imgPoos = swf.getChildByPath<MovieClip>( "m_mc_wantedPoster/m_mc_poster/m_mc_wantedImage" );
						if( m_tx != null ){
							UniSwf.ExchangeImageCenter( imgPoos, m_tx, 0.0f, 0.0f );
						}
						else {
							UniSwf.ClearChild( swf );
						}

						// 金額
						setGold();
					}

					// サウンド
					if(m_swf_name != null)
					{
						// Clip names other than the four constants play no sound.
						switch(m_swf_name) 
						{
						case QUEST:		AudioManager.PlaySE("se_091"); break;
						case TARGET:	AudioManager.PlaySE("se_098"); break;
						case WANTED:	AudioManager.PlaySE("se_085"); break;
						case RANKUP:	AudioManager.PlaySE("se_090"); break;
						}
					}

					m_sm.Goto(_wait);
				}
			);
		}
	}

	public void Play( string swf_name, string poster_name = "", int gold = 0 )
	{
		// Hides the clip already loaded before the new load starts.
		Hide();
		m_swf_name = swf_name;
		m_poster_name = poster_name;
		m_gold = gold;
		// When poster_name equals string.Empty, as with its default, the texture load is skipped
		// and the clip is loaded directly.
		if( m_poster_name != string.Empty ){
			m_sm.Goto( _loadTexture );
		}
		else {
			m_sm.Goto( _loadSwf );
		}
	}

	public void Stop()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.stop();
		}
	}

	public bool IsPlay()
	{
		return	(m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.isPlaying);
	}

	public bool IsShow()
	{
		return	(m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.visible);
	}

	public void Show()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.visible = true;
		}
	}

	public void Hide()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.visible = false;
		}
	}

	//----------------------------------------------------------------

	private void setGold()
	{
		MovieClip swf = m_mcb.movieClipBehaviour.movieClip;
		MovieClip obj = swf.getChildByPath<MovieClip>( "m_mc_wantedPoster/m_mc_poster/m_mc_bounty" );

		// Seven digit slots, m_mc_bontyNum1 to m_mc_bontyNum7, are all hidden first; then only as
		// many as the number has digits are shown, filled from the lowest digit in slot 1 upward.
		MovieClip[] num = new MovieClip[DIGIT_MAX];
		for( int i = 0; i < DIGIT_MAX; i++ )
		{
			num[i] = obj.getChildByName<MovieClip>( "m_mc_bontyNum" + (i+1) );
			num[i].visible = false;
		}
		float pos_x = 0;

		// 桁数を調べておく
		int count = m_gold.ToString().Length;
		int value = m_gold;
		for( int i = 0; i < count; i++ )
		{
			// For example, 12345 puts 5 in slot 1 through 1 in slot 5, each as frame "b" plus the
			// digit, and pos_x ends at slot 5's x.
			int tmp = value % 10;
			num[i].gotoAndStop("b"+tmp);
			value = value / 10;
			num[i].visible = true;
			pos_x = num[i].x ;
		}

		MovieClip[] comma = new MovieClip[2];
		comma[0] = obj.getChildByName<MovieClip>( "m_mc_bontyComma1" );
		comma[1] = obj.getChildByName<MovieClip>( "m_mc_bontyComma2" );
		// Commas show above 999 and above 999999, so 12345 shows only the first comma.
		comma[0].visible = (m_gold > 999);
		comma[1].visible = (m_gold > 999999);

		// 中心補正
		int correction = (int)(( pos_x - num[6].x ) / 2);
		obj.x -= correction;
	}
}
