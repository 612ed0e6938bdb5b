/*
 * Shows one quest row with status sprites, name, rank marks, a new mark and, for non-normal
 * quests, the time left, and forwards the quest to one of two callbacks when the row or its detail
 * button is tapped. SetItem stores the callbacks and calls UpdateItem, which can also be called
 * alone to refresh the row. The parent list can set the row's toggle group and value and turn off
 * its tap feedback.
 */
using UnityEngine;
using System;

public class MLUIQuestListItem : MLMonoBehaviour
{
	public UISprite m_sp_yet;					// 未達成
	public UISprite m_sp_order;					// 依頼中
	public UISprite m_sp_clear;					// 達成済み
	public UISprite m_sp_achieve;				// 報酬済み

	public UILabel	m_tx_name;					// クエスト名

	public UISprite[] m_sp_level;				// クエストレベル

	public UISprite m_sp_new;					// 新着

	public UISprite m_sp_limit;					// 期間クエストの残り時間上
	public UILabel	m_tx_limit;					// 期間クエストの残り時間下

	public UISprite m_sp_not_order;				// 依頼不可

	[Space(5)]
	public UIButton m_btn_bg;					// トグル用の背景ボタン
	public UIButton m_btn_detail;				// クエスト詳細表示

	NR_parts_user_quest m_user_quest;							// クエストのユーザーデータ
	Action<NR_parts_user_quest> m_action;						// 選択したときのアクション( lambdaで。 )
	Action<NR_parts_user_quest> m_detail_action;				// 詳細表示を押したときのアクション( lambdaで。 )

	/// <summary>
	/// クエストのユーザーデータへのアクセサ
	/// </summary>
	public NR_parts_user_quest user_quest
	{
		get { return this.m_user_quest; }
	}
	/// <summary>
	/// パラメータ受け渡し
	/// </summary>
	[HideInInspector]
	public void SetItem( NR_parts_user_quest user_quest, Action<NR_parts_user_quest> action, Action<NR_parts_user_quest> detail_action )
	{
		// アクションのデリケート受け取り
		m_action = action;
		m_detail_action = detail_action;
		
		UpdateItem( user_quest );
	}


	/// <summary>
	/// 親からトグルグループを指定する。
	/// </summary>
	[HideInInspector]
	public void ToggleGroup(int no)
	{
		UIToggle toggle = m_btn_bg.GetComponent<UIToggle>();
		// In NGUI, toggles sharing a group number form one exclusive set, so only one row in the
		// group stays on.
		toggle.group = no;
	}
		/// <summary>
		/// 子供のビューから呼ばれて、自分がアクティブであることを親に知らせる。
		/// </summary>
		public void ClickItem()
		{	
			// 関数が登録されていた場合は実行する。
			if( m_action != null ) {
				m_action( m_user_quest );
			}
		}

	/// <summary>
	/// 詳細表示ボタンが押された時に、データを渡す。
	/// </summary>
	public void ClickDetail()
	{
		// 関数が登録されていた場合は実行する。
		if( m_detail_action != null ) {
			m_detail_action( m_user_quest );
		}
	}

	/// <summary>
	/// 親からトグル値を指定する。( スクロールでアイテムが隠れた時にトグルがONになる現象対応。 )
	/// </summary>
	[HideInInspector]
	public void ToggleValue( bool f )
	{
		UIToggle toggle = m_btn_bg.GetComponent<UIToggle>();
		toggle.value = f;
	}
	
	/// <summary>
	/// 表示したり、→ブロードキャストで変更をアップデートしたり。
	/// </summary>
	public void UpdateItem( NR_parts_user_quest i_user_quest )
	{
		m_user_quest = i_user_quest;

		// Every status sprite is cleared first so a refresh leaves none of the old ones on; a
		// status outside 1 to 4 shows none of them.
		m_sp_yet.enabled = false;
		m_sp_order.enabled = false;
		m_sp_clear.enabled = false;
		m_sp_achieve.enabled = false;
		m_sp_not_order.enabled = false;

		switch( m_user_quest.status )
		{
		case 1:		// 未達成(依頼中でないか)
			m_sp_yet.enabled = true;
			m_sp_not_order.enabled = true;
			break;
		case 2:		// 未達成(依頼中だが未クリア)
			m_sp_yet.enabled = true;
			break;
		case 3:		// 達成済み
			m_sp_order.enabled = true;
			break;
		case 4:		// 報酬済み
			m_sp_order.enabled = true;
			m_sp_achieve.enabled = true;
			break;
		}
		// 達成済み or 報酬済み ならチェックを入れない。
		if( !m_sp_order.enabled ) {
			// Reached only by statuses without the order sprite; they show the check when the
			// quest was cleared at least once.
			m_sp_clear.enabled = m_user_quest.clear_count > 0;
		}

		// クエスト名
		m_tx_name.text = m_user_quest.master_data.name;

		// クエストランク
		setRank(m_sp_level, m_user_quest.master_data.rank);

		// 新着マーク
		m_sp_new.enabled = ( m_user_quest.is_check == 0 );

		// Daily and timed quests never show the new mark, whatever is_check holds.
		if( user_quest.master_data.type == (int)MLConstantEnum.QUEST_TYPE.NOMRAL )
		{	// ノーマルの場合は、何の表示も出さない。
			m_sp_limit.enabled = false;
			m_tx_limit.enabled = false;
		}
		else if( user_quest.master_data.type == (int)MLConstantEnum.QUEST_TYPE.DAIRY )
		{	// デイリーの場合
			m_sp_limit.enabled = true;
			m_tx_limit.enabled = true;
			m_sp_new.enabled = false;
			// 日替わり;
			DateTime today = NRequestTimeUtil.getLocalNowTimeFromDateTime();
			// Whole hours left to local midnight: at 14:30 it is 24 - 14 - 1 = 9; during hour 23
			// it is 0, shown as one hour.
			int limit = 24 - today.Hour - 1;
			if( limit > 0 ) {
				m_tx_limit.text = "あと" + limit + "時間";
			} else {
				m_tx_limit.text = "あと1時間";
			}
		}
		else 
		{	// 期間クエストの場合
			m_sp_limit.enabled = true;
			m_tx_limit.enabled = true;
			m_sp_new.enabled = false;
			// 期間クエスト
			DateTime endDate = NRequestTimeUtil.getDateTimeFromString( user_quest.master_data.end_date );
			long unixTime = NRequestTimeUtil.convertUnixTimeFromDate( endDate );
			TimeSpan ts = NRequestTimeUtil.getTimeSpanFromNow( unixTime );
			// Two days and five hours left shows "あと2日"; hours are used only under one day.
			if( ts.Days > 0 ) {
				m_tx_limit.text = "あと" + ts.Days + "日";
			} else {
				// Under one day this shows the hours left, rounded down.
				// Example: ts.Hours 5 shows "あと5時間".
				int limit = ts.Hours;
				// Zero hours, including an end date already past, is shown as one hour.
				if( limit > 0 ) {
					m_tx_limit.text = "あと" + limit + "時間";
				} else {
					m_tx_limit.text = "あと1時間";
				}
			}
		}
	}

	/// <summary>
	/// With five sprites and rank 3, indices 0 to 2 get lvMark01 and 3 to 4 get lvMark00.
	/// </summary>
	void setRank(UISprite[] sp_list, int rank)
	{
		for (int ii = 0; ii < sp_list.Length; ii++)
		{
			sp_list[ii].spriteName = ii >= rank ?  "lvMark00" : "lvMark01";
		}
	}


	/// <summary>
	/// フォーカスだけを重ねたいので、保護するためにタップを無効にする
	/// </summary>
	[HideInInspector]
	public void InvalidButton()
	{
		// Hides the toggle's active sprite and turns off the press offset if present; the button
		// itself is not disabled here.
		UIToggle toggle = m_btn_bg.GetComponent<UIToggle>();
		toggle.activeSprite.gameObject.SetActive(false);
		UIButtonOffset oft= m_btn_bg.GetComponent<UIButtonOffset>();
		if(oft != null){
			oft.enabled = false;
		}
	}
}
