/*
 * Shows a wanted poster for one wanted entry and then removes itself. Play stores the entry and
 * the close callback, then moves the per-frame state machine from idle into loading. Three
 * textures are requested, and once the bundle manager stops loading, the poster swf is loaded, its
 * image slots are filled or cleared, and the bounty digits are laid out. The poster runs until its
 * timeline stops or 130 frames pass; then the callback fires and the GameObject is destroyed.
 */
using UnityEngine;
using System;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.display;
using pumpkin.geom;
using pumpkin.tween;

/// <summary>
/// 手配書swfクラス
/// </summary>
public class BattleUIPosterSwf : MonoBehaviour {
	//クラス定数
	private const string POSTER_PATH	= "Data/NGUI/resouse/poster/image";
	private const string NICNAME_PATH	= "Data/NGUI/resouse/poster/name";
    /// <summary>
    /// Count of bounty digit clips, m_mc_bontyNum1 to m_mc_bontyNum7, enough for amounts up to
    /// 9,999,999.
    /// </summary>
    private const int DIGIT_MAX = 7;
    //クラスオブジェクト
	public	UIMovieClipBehaviour	m_mcb;
	private MovieClip	m_root;
	//クラスメンバ
	private NR_parts_mst_wanted		m_mst_wanted;
	private SimpleStateMachine		m_sm;
	private AssetBundleManager2		m_abm;
	private int						m_ab_poster_id;
	private int						m_ab_nicname_id_a;
	private int						m_ab_nicname_id_b;
	private Texture					m_tx;
	
	private int m_timer;
	
	private System.Action m_closeEndCallback = null;

	//更新用
	void Awake(){
		//ステートマシン初期化
		m_sm = new SimpleStateMachine();
		m_sm.Goto( _wait );
		m_abm = new AssetBundleManager2();
	}

	void Start(){

	}

	void Update(){

		m_sm.Update();
	}

	void OnDestroy(){
		if( m_abm != null ) {
			m_abm.Dispose();	m_abm = null;
		}
	}

	//準備-------------------------------------
	private void	_wait		(bool i_bFirst){
	}
	private void	_loadTexture(bool i_bFirst){
		if( i_bFirst ){
			//リソースロードリクエスト
			NR_parts_mst_enemy enemy = Global.param.master.GetMstEnemyData( m_mst_wanted.enemy_id, true );
			// The request ids are kept so each texture can be fetched by id after all three
			// requests finish.
			m_ab_poster_id 		= m_abm.Request( POSTER_PATH,	enemy.poster_file, 	false,	false );
			m_ab_nicname_id_a	= m_abm.Request( NICNAME_PATH,	"name1" + enemy.enemy_id,	false,	false );
			m_ab_nicname_id_b	= m_abm.Request( NICNAME_PATH,	"name2" + enemy.nickname_file,	false,	false );
		} else {
			if( !m_abm.IsLoading() ){
				//読み込み完了
				m_tx = m_abm.GetObject( m_ab_poster_id ) as Texture;
				m_sm.Goto( _loadSwf );
			}
		}
	}
	private void	_loadSwf	(bool i_bFirst){
		if( i_bFirst ){
			m_mcb.LoadFromAssetBundle( "06_battle", "s_mc_wantedPoster",
				() => {
				m_root = m_mcb.movieClipBehaviour.movieClip;//swfのルートコンテナ
				m_mcb.Play();
				m_root.gotoAndPlay(1);
				
				//ポスター画像
				MovieClip mc_poster = m_root.getChildByPath<MovieClip>("m_mc_poster/m_mc_wantedImage");
				Texture tx = m_abm.GetObject( m_ab_poster_id ) as Texture;
				// A missing texture goes to ClearChild on the slot instead of being exchanged in.
				if( tx != null ) {
					UniSwf.ExchangeImageCenter( mc_poster, tx );
				} else {
					UniSwf.ClearChild( mc_poster );
				}
				
				//ニックネーム画像
				mc_poster = m_root.getChildByPath<MovieClip>("m_mc_wantedName/m_mc_nameA");
				tx = m_abm.GetObject( m_ab_nicname_id_a ) as Texture;
				if( tx != null ) {
					UniSwf.ExchangeImageCenter( mc_poster, tx );
				} else {
					UniSwf.ClearChild( mc_poster );
				}
				mc_poster = m_root.getChildByPath<MovieClip>("m_mc_wantedName/m_mc_nameB");
				tx = m_abm.GetObject( m_ab_nicname_id_b ) as Texture;
				if( tx != null ) {
					UniSwf.ExchangeImageCenter( mc_poster, tx );
				} else {
					UniSwf.ClearChild( mc_poster );
				}
				
				//ゴールド(賞金)の表示
				setGold();
				
				// Entering _main only from the load callback makes the frame counter start once
				// the swf is ready.
				m_sm.Goto( _main );
				return;
			});
		}
	}
	
	public void Play( NR_parts_mst_wanted mst_wanted, System.Action action ){
		m_mst_wanted = mst_wanted;
		m_closeEndCallback = action;
		m_sm.Goto( _loadTexture );
	}

	//手配書表示 -----------------------------------------
	private void _main(bool i_bFirst){
		if( i_bFirst ){
			m_timer = 0;
		} else {
			if( ! m_root.isPlaying){
				m_sm.Goto( _close );
			}
			m_timer++;
			if(m_timer > 130){	//swfから指定フレームでstop()を呼び出しているため、swfでやっているサウンドストップを効かせるため、130に設定。
				m_sm.Goto( _close );
			}
		}
	}

	//手配書閉じる ---------------------------------
	private void _close(bool i_bFirst){
		if( i_bFirst ){
			// The callback runs before Destroy, while this object still exists.
			if( m_closeEndCallback != null )
				m_closeEndCallback();
			
			Destroy( gameObject );
		}
	}
	
    private void		setGold(){
		
		int iGold = m_mst_wanted.gold;
		MovieClip root_mc = m_root.getChildByPath< MovieClip> ("m_mc_poster/m_mc_bounty");
		
		//桁表示用のMovieClipを取得して非表示にする
		MovieClip[] iGoldDispMC = new MovieClip[DIGIT_MAX];
		for(int i=0;i<DIGIT_MAX;++i){
			int idx = i+1;
			iGoldDispMC[i] = root_mc.getChildByName<MovieClip>("m_mc_bontyNum"+idx);
			iGoldDispMC[i].visible = false;
		}
		
		float fPosX = 0;
		int iWantedNum = iGold.ToString().Length;
		int iFigDigit = iGold;
		// Digits are written from the lowest up, so slot 0 gets the ones digit. For 12345, slots 0
		// to 4 show b5, b4, b3, b2, b1, and fPosX ends at slot 4's x. Gold 0 has length 1 and
		// shows b0.
		for(int i=0;i<iWantedNum;++i){
			int iOneDigitNum = iFigDigit%10;
			iGoldDispMC[i].gotoAndStop("b"+iOneDigitNum);
			iFigDigit/=10;
			iGoldDispMC[i].visible = true;
			fPosX = iGoldDispMC[i].x;
		}
		
		MovieClip[] comma_mc = new MovieClip[] {
			root_mc.getChildByName<MovieClip>("m_mc_bontyComma1"),
			root_mc.getChildByName<MovieClip>("m_mc_bontyComma2")
		};
		
		// Commas appear from 1,000 and from 1,000,000.
		comma_mc[0].visible = iGold > 999;
		comma_mc[1].visible = iGold > 999999;
		
		// The x distance from the last used slot to the seventh slot is truncated to int, halved
		// and taken off the group's x, shifting shorter amounts by half the unused width.
		int num = (int)(fPosX - iGoldDispMC[6].x) / 2;
		root_mc.x -= num;
	}
}
