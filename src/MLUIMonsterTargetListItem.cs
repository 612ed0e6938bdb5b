/// <summary>
/// モンスター画面：ターゲット用リストアイテム
/// </summary>
using UnityEngine;
using System;

public class MLUIMonsterTargetListItem : MLMonoBehaviour
{
	public UISprite m_sp_yet;					// 未達成
	public UISprite m_sp_clear;					// 達成済み
	public UISprite m_sp_achieve;				// 報酬済み
	
	public UILabel m_tx_name;					// モンスター名
	public UILabel m_tx_num;					// 残り討伐数
	public UIToggle m_tg;						// 選択状態用

	NR_parts_mst_target m_mst_target;			// targetのマスターデータ
	Action<NR_parts_mst_target> m_action;		// 選択したときのアクション( lambdaで。 )

	/// <summary>
	/// パラメータ受け渡し
	/// </summary>
	[HideInInspector]
	public void SetParam( NR_parts_mst_target mst_target, NR_parts_user_target user_target, Action<NR_parts_mst_target> action )
	{
		// データ受け渡し
		m_mst_target = mst_target;
		m_action = action;

		// ターゲットの表示情報
		bool clear = ( user_target != null && user_target.status != 0 );

		// モンスター名
		m_tx_name.text = Global.param.master.GetMstEnemyData( mst_target.enemy_id ).name;

		// 残り討伐数
		m_tx_num.text = !clear ? mst_target.num.ToString() + "体" : string.Empty;

		// 達成／未達成用の画像切り替え
		m_sp_clear.enabled = clear;	// 達成済み
		// The clear and reward sprites always show together; no state shows one without the other.
		m_sp_yet.enabled = !clear;		// 未達成
		m_sp_achieve.enabled = clear;	// 報酬済み
	}

	/// <summary>
	/// アイテムを選択した時に、データををモーダルWindowに渡す。
	/// </summary>
	public void ClickItem()
	{
		// 関数が登録されていた場合は実行する。
		if( m_action != null ) {
			m_action( m_mst_target );
		}
	}


}
