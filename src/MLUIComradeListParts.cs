/*
 * Fills one row of a friend list from a user summary and an optional friend record: name, level,
 * rank, title, time since last login, class sprite and a character photo requested from the
 * loader. SetDelegate routes the single button's click to a delegate carrying this row's list
 * index.
 */
using UnityEngine;
using System;
using UniLinq;

/// <summary>
/// マルチロビーで使用する戦友一覧リストのパーツクラス
/// </summary>
public class MLUIComradeListParts : MLUIListPartsBase
{
	//! ボタン
	public UIButton m_Btn;

	//! プレイヤー名
	public UILabel m_TxPlayerName;

	//! レベル
	public UILabel m_TxLv;

	//! ランク
	public UILabel m_TxRank; 

	//! 称号
	public UILabel m_TxTitle;

	//! アクセス時間
	public UILabel m_TxAccessTime;

	//! ジョブ画像
	public UISprite m_SpJob;

	//! キャラクター画像
	public UITexture m_TexCharaIcon;

	//! NEWアイコン表示
	public UISprite m_SpNew;


	#region インターフェース
	void Start () 
	{
		
	}

	/// <summary>
	/// 各パネルの情報を設定する
	/// </summary>
	/// <param name="i_UserSummary">ユーザーサマリー</param>
	/// <param name="i_UserFriend">戦友情報</param>
	/// <param name="i_bIsChekc">新着判定を行うか(パラメータ非表示時に使用)</param>
	public void Setting(NR_parts_user_summary i_UserSummary,NR_parts_user_friend i_UserFriend = null,bool i_bIsChekc = true)
	{
		if(null == i_UserSummary) return;

		// 新着判定
		if(i_UserFriend != null&&(false == i_bIsChekc))
		{
			// The NEW mark shows only when a friend record is given, i_bIsChekc is false and
			// is_check is 0 or less; every other case hides it.
			if(0 >= i_UserFriend.is_check) { m_SpNew.enabled = true; }
			else { m_SpNew.enabled = false; }
		}
		else { m_SpNew.enabled = false; }

		m_TxPlayerName.text = i_UserSummary.user_name;				// プレイヤー名
		m_TxLv.text = i_UserSummary.level.ToString();				// レベル
		m_TxRank.text = i_UserSummary.hr.ToString();				// ランク
		m_TxTitle.text = AppUtility.GetTitleByTitleId(i_UserSummary.title_id); // 称号
		// DateTime.Parse throws if login_date is not a parseable date string.
		m_TxAccessTime.text = AppUtility.GetTimeStringByNowTime(DateTime.Parse(i_UserSummary.login_date)); //時間
		m_SpJob.spriteName = AppUtility.GetCharaClassImageName(i_UserSummary.character_class); // ジョブ画像
		// 画像
		long player_id = i_UserSummary.player_id;
		long user_character_id = i_UserSummary.user_character_id;
		// The texture is assigned whenever the loader calls back, so it may arrive after the row
		// has been refilled.
		PhotoLoder.Instance.RequestPhoto(player_id, user_character_id, (Texture2D e)=> m_TexCharaIcon.mainTexture = e);
	}
	
	/// <summary>
	/// コールバック追加関数
	/// </summary>
	/// <param name="i_NguiDelegate">格納場所</param>
	public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		// m_ListId must be set before this call, because it is copied into the delegate's first
		// parameter; earlier click entries are nulled before the new one is added.
		NGUIEventDelegate.Parameter param = new NGUIEventDelegate.Parameter(m_ListId);
		i_NguiDelegate.parameters[0] = param;
		
		m_Btn.onClick.Do((act, index) => m_Btn.onClick[index] = null);
		m_Btn.onClick.Add(i_NguiDelegate);
	}

	#endregion
	
	
}
