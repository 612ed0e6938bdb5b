/*
 * Shows one monster thumbnail entry with a new mark and hands the monster's master data to the
 * stored callback when tapped. SetItem queues the thumbnail on the shared loader and switches the
 * local state machine to _load, which polls on each update until the loader is idle, then sets the
 * texture and returns to _wait.
 */
using UnityEngine;
using System;

public class MLUIMonsterZakoListItem : MLMonoBehaviour {

	const string IMAGE_PATH = "Data/NGUI/resouse/monsterTmb";

    public UITexture		m_tex_icon;			// モンスターアイコン
    public UISprite			m_sp_new;			// 未

	HunterOfficeEnemyData	m_enemy_data;
	Action<NR_parts_mst_enemy> m_action;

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
			this.m_tex_icon.mainTexture = m_loader.getTexture( m_enemy_data.mst_enemy.thumbnail_file );
			m_sm.Goto( _wait );
		}
		else
		{	// ロード中.
		}
	}

	public void SetItem( HunterOfficeEnemyData enemy_data, HunterOfficeTexLoader loader, Action<NR_parts_mst_enemy> action )
    {
		m_enemy_data = enemy_data;
		m_action = action;

		NR_parts_user_enemy ue = m_enemy_data.user_enemy;
        // With user enemy data the thumbnail loads only if a file is named; otherwise the icon is
        // hidden.
        if( ue != null ) 
		{	// 画面イメージ読み込み.
			if( !string.IsNullOrEmpty( m_enemy_data.mst_enemy.thumbnail_file ) ) {
				m_loader = loader;
				m_loader.Add( IMAGE_PATH, m_enemy_data.mst_enemy.thumbnail_file );

				m_sm.Goto( _load );

			} else {
				m_tex_icon.enabled = false;
			}
        }
		else
		{	// データ無し.
			// Without user data the icon shows only when the debug monster flag is on and a
			// thumbnail file exists.
			this.m_tex_icon.enabled = false;
			
			if(   MLDebugPrimary.USE_SHOW_MONSTER.m_use 
			   && !string.IsNullOrEmpty(m_enemy_data.mst_enemy.thumbnail_file) )
			{	// 画像のパスあり＆ターゲットモンスター表示ON時はイラスト表示.
				m_loader = loader;
				m_loader.Add( IMAGE_PATH, m_enemy_data.mst_enemy.thumbnail_file );
				m_tex_icon.enabled = true;
				
				m_sm.Goto( _load );
			}
		}

		m_sp_new.enabled = m_enemy_data.is_new;

    }

	/// <summary>
	/// アイテムを選択した時に、データををモーダルWindowに渡す。
	/// </summary>
	public void ClickItem()
	{
		// 関数が登録されていた場合は実行する。
		if( m_action != null ) {
			m_action( m_enemy_data.mst_enemy );
		}
	}

}
