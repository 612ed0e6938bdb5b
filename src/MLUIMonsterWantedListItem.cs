/*
 * Shows one wanted-monster entry with its poster, a defeated mark, the bounty and a new mark, and
 * hands the wanted data to the stored callback when tapped. SetItem fills the labels and, when a
 * poster should show, queues it on the shared loader and switches the local state machine to
 * _load, which on each update polls the loader and sets the texture once loading ends.
 */
using UnityEngine;
using System;

public class MLUIMonsterWantedListItem : MLMonoBehaviour {

	const string IMAGE_PATH = "Data/NGUI/resouse/poster/image";

    public UITexture m_tex_icon;			// モンスターアイコン
	public UISprite m_sp_mark;				// 撃破マーク

	public UILabel m_tx_gold;				// 金額

	public UISprite m_sp_new;				// 未

	HunterOfficeEnemyData			m_enemy_data;
	Action<NR_parts_mst_wanted>		m_action;

	SimpleStateMachine				m_sm;
	HunterOfficeTexLoader			m_loader;

    protected override void _Awake()
	{	// ステートマシン初期化.
		m_sm = new SimpleStateMachine();
		m_sm.Goto( _wait );
	}

	protected override void _Update( float i_deltaTime )
	{
		this.m_sm.Update();
	}

	//==============================================================
	// 
	//==============================================================
	void _wait( bool i_bFirst )
	{

	}

	void _load( bool i_bFirst )
	{
		if( !m_loader.IsLoading() )
		{	// 終わっていたら読み込んだテクスチャを設定する.
			this.m_tex_icon.mainTexture = m_loader.getTexture( m_enemy_data.mst_enemy.poster_file );
			m_sm.Goto( _wait );
		}
		else
		{	// ロード中.
		}
	}

	/// <summary>
	/// Without user enemy data the poster is hidden, and shown only when the debug flag is on and a
	/// poster file is named.
	/// </summary>
	public void SetItem( HunterOfficeEnemyData enemy_data, HunterOfficeTexLoader loader, Action<NR_parts_mst_wanted> action )
    {
		m_enemy_data = enemy_data;
		m_action = action;

		NR_parts_user_enemy ue = m_enemy_data.user_enemy;
		if( ue != null ) 
		{
			if( ue.win_count > 0 ) {	// 撃破済みの場合
				m_sp_mark.enabled = true;
			} else {					// 未撃破の場合
				m_sp_mark.enabled = false;
			}

			// ポスター読み込み.
			m_loader = loader;
			m_loader.Add( IMAGE_PATH, m_enemy_data.mst_enemy.poster_file );
			m_sm.Goto( _load );
		} 
		else
		{	// データ無し.
			m_sp_mark.enabled = false;
			m_tex_icon.enabled = false;

			if(   MLDebugPrimary.USE_SHOW_MONSTER.m_use 
			   && !string.IsNullOrEmpty(m_enemy_data.mst_enemy.poster_file) )
			{	// 画像のパスあり＆ターゲットモンスター表示ON時はイラスト表示.
				m_loader = loader;
				m_loader.Add( IMAGE_PATH, m_enemy_data.mst_enemy.poster_file );
				m_tex_icon.enabled = true;

				m_sm.Goto( _load );
			}
		}


		// Bounty with group separators plus "G" and two spaces, e.g. 12000 gives "12,000G  " under
		// a culture that groups with commas.
		m_tx_gold.text = m_enemy_data.mst_wanted.gold.ToString( "#,0" ) + "G  ";

		m_sp_new.enabled = m_enemy_data.is_new;
	}

	/// <summary>
	/// アイテムを選択した時に、データををモーダルWindowに渡す。
	/// </summary>
	public void ClickItem()
	{
		// 関数が登録されていた場合は実行する。
		if( m_action != null ) {
			m_action( m_enemy_data.mst_wanted );
		}
	}

}
