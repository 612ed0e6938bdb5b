/*
 * Fills one row of the friend-request list and wires its four buttons. Setting writes the player
 * fields and shows accept and reject in approval mode or cancel in request mode. SetDelegate gives
 * one button a delegate carrying this row's m_ListId, so the list sets m_ListId first and then
 * calls SetDelegate once per button kind.
 */
using UnityEngine;
using System;
using UniLinq;

/// <summary>
/// マルチロビーで使用する戦友交渉リストのパーツクラス
/// </summary>
public class MLUIComradeNegoParts : MLUIListPartsBase 
{
	/// <summary>
	/// ボタンの種類
	/// </summary>
	public enum Btn_Kind
	{
		Yes,		// 承認
		Reject,		// 拒否
		Cancel,		// 取り消し
		Detail,		// 詳細へ
	}
	
	#region プロパティ
	//! 詳細ボタン
	public UIButton m_DetailBtn;

	//! 承認ボタン
	public UIButton m_YesBtn;

	//! 拒否ボタン
	public UIButton m_RejectBtn;

	//! 申請取り消しボタン
	public UIButton m_CancelBtn;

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
	#endregion
	
	#region インターフェース

	void Start () 
	{
		
	}

	/// <summary>
	/// 各パネルの情報を設定する
	/// </summary>
	/// <param name="i_UserSummary">ユーザーサマリー</param>
	/// <param name="i_UserFriend">戦友情報</param>
	/// <param name="i_ListState">リストのステート</param>
	public void Setting(NR_parts_user_summary i_UserSummary,NR_parts_user_friend i_UserFriend ,ComradeNegoList.List_State i_ListState = ComradeNegoList.List_State.Approval)
	{
		// A null summary returns before anything changes, leaving the row's previous contents and
		// button visibility in place.
		if(null == i_UserSummary) return;
		// ボタンの表示を状態によって変える
		_settingBtnVisible(i_ListState);
		m_SpNew.enabled = false; // NEWアイコンは使用してないので常時非表示
		m_TxPlayerName.text = i_UserSummary.user_name;				// プレイヤー名
		m_TxLv.text = i_UserSummary.level.ToString();				// レベル
		m_TxRank.text = i_UserSummary.hr.ToString();				// ランク
		m_TxTitle.text = AppUtility.GetTitleByTitleId(i_UserSummary.title_id); // 称号
		m_TxAccessTime.text = AppUtility.GetTimeStringByNowTime(DateTime.Parse(i_UserSummary.login_date)); //時間
		m_SpJob.spriteName = AppUtility.GetCharaClassImageName(i_UserSummary.character_class); // ジョブ画像
		// 画像
		long player_id = i_UserSummary.player_id;
		long user_character_id = i_UserSummary.user_character_id;
		PhotoLoder.Instance.RequestPhoto(player_id, user_character_id, (Texture2D e)=> m_TexCharaIcon.mainTexture = e);
   
	}
	
	/// <summary>
	/// コールバック追加関数
	/// </summary>
	/// <param name="i_NguiDelegate">格納場所</param>
	public void SetDelegate(NGUIEventDelegate i_NguiDelegate,Btn_Kind i_BtnKind)
	{
		// The row's index is copied into the delegate's first parameter, so the handler receives
		// the list index, not the slot number.
		NGUIEventDelegate.Parameter param = new NGUIEventDelegate.Parameter(m_ListId);
		i_NguiDelegate.parameters[0] = param;
		
		// Each case nulls and then clears that button's click list, so only the new delegate stays
		// attached when a row is reused.
		switch(i_BtnKind)
		{
			case Btn_Kind.Yes:
				m_YesBtn.onClick.Do((act, index) => m_YesBtn.onClick[index] = null);
				m_YesBtn.onClick.Clear(); // 既にはっているイベントはクリアする
				m_YesBtn.onClick.Add(i_NguiDelegate);
				break;
			case Btn_Kind.Reject :
				m_RejectBtn.onClick.Do((act, index) => m_RejectBtn.onClick[index] = null);
				m_RejectBtn.onClick.Clear(); // 既にはっているイベントはクリアする
				m_RejectBtn.onClick.Add(i_NguiDelegate);
				break;
			case Btn_Kind.Cancel :
				m_CancelBtn.onClick.Do((act, index) => m_CancelBtn.onClick[index] = null);
				m_CancelBtn.onClick.Clear(); // 既にはっているイベントはクリアする
				m_CancelBtn.onClick.Add(i_NguiDelegate);
				break;
			case Btn_Kind.Detail :
				m_DetailBtn.onClick.Do((act, index) => m_DetailBtn.onClick[index] = null);
				m_DetailBtn.onClick.Clear(); // 既にはっているイベントはクリアする
				m_DetailBtn.onClick.Add(i_NguiDelegate);
				break;
		}
		
	}
	
	#endregion

	/// <summary>
	/// 現在のステートによって表示するボタンを決める
	/// </summary>
	/// <param name="i_State">リストのステート</param>
	private void _settingBtnVisible(ComradeNegoList.List_State i_State)
	{
		// Approval shows accept and reject, and any other state shows cancel; the detail button is
		// left as it is in every mode.
		if(i_State == ComradeNegoList.List_State.Approval)
		{
			m_YesBtn.gameObject.SetActive(true);
			m_RejectBtn.gameObject.SetActive(true);
			m_CancelBtn.gameObject.SetActive(false);
		}
		else
		{
			m_YesBtn.gameObject.SetActive(false);
			m_RejectBtn.gameObject.SetActive(false);
			m_CancelBtn.gameObject.SetActive(true);
		}

	}
}
