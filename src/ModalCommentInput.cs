/*
 * Runs a modal for editing the user's comment. Processing creates fresh return data and fills the
 * label from the cached user detail. OK strips BBCode, sends the text to the server and, on
 * success, refreshes the cached user detail, marks the data enabled and closes. Error code 40
 * clears the input and shows a warning instead. Cancel marks the data disabled and closes, and
 * GetReturnValue hands the data to the caller through the passing-data component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// コメント入力モーダル
/// </summary>
public class ModalCommentInput : WaitOpenUIModal
{
	[System.Serializable]
	public class CommentInpuData
	{
		public string m_Comment = string.Empty;					// コメント
		public bool m_bEnable = true;							// 編集可否
	}
	public CommentInpuData m_CommentInputData { get; private set; }


	//==============================================================================================
	//====　Serializable Inspector無しでデータ受け渡し方法　決め手　modalなので特殊な受け渡し方をされます　===========
	//==============================================================================================

	public UIModalPassingDataForCommentInput m_PassingData;
	

	/// <summary>
	/// モーダルが呼び出されたら最初に呼ばれる
	/// </summary>
	/// <returns>コールチンを返り値とします</returns>
	protected override IEnumerator Processing()
	{
		// A new object for each opening, so m_bEnable starts true and no earlier result carries
		// over; GetReturnValue and both click handlers assume this was set first.
		m_CommentInputData = new CommentInpuData();
		m_ModalManager = GameObject.Find( "Modal Manager" ).GetComponent<UIModalManager>();

		//==============================================================================================
		//====　モーダル開く前にMLに渡す情報を持つPassingDataにセットされている　　　　　　　　　　　　=============
		//====　このモーダルを開く時に　parthのInspectorで　UIModalPassingDataForCommentInput付属している=============
		//==============================================================================================

		m_TxComment.text = Global.param.user.user_detail.appeal_comment;

		yield break;
	}
	

	/// <summary>
	/// ユーザーがOKボタンかキャンセルボタンを押したら呼ばれる
	/// </summary>
	/// <returns></returns>
	[HideInInspector]
	public CommentInpuData GetReturnValue()
	{
		// Replaces whatever OnYesClick stored with the label's current text, so the caller
		// receives the label text, while m_bEnable tells a save (true) from a cancel (false).
		m_CommentInputData.m_Comment = m_TxComment.text;
		return m_CommentInputData;
	}

	//===================================　ここまで　===============================================






	public UILabel m_TxComment;

	private UIModalManager m_ModalManager;
	private readonly string CTX_COMMENT_NG = "ＮＧワードが使用されています。";
	private readonly string CTX_COMMENT_INPUT_FAILED = "コメントの変更に失敗しました。\n\n入力した文字が、文字上限数を超えたか\n不適切な内容が含まれてないかご確認ください";

	private NReq_user_set_comment m_ReqSetComment;
	private NReq_user_set_comment.ResponseData m_ResSetComment;



	//===========================　以下複雑なUI操作可能な独自関数定義　===============================

	/// <summary>
	/// OKボタンを押した
	/// </summary>
	public void OnYesClick()
	{
		// 値がnullなら反応しない
		if( string.IsNullOrEmpty( m_TxComment.text ) ) return;

		// BBCode消去した文章
		string str = AppUtility.GetRemoveBBCodeText( m_TxComment.text );
		// Text that is only BBCode is also rejected silently, with no request and no message.
		if( string.IsNullOrEmpty( str ) ) return;
		
		// Input blocking and the loading indicator stay on until the response callback ends both,
		// whichever branch it takes.
		InteractionBlocker.Start();
		MLLoading.Show();

		// コメント保存通信
		m_ReqSetComment = new NReq_user_set_comment();
		m_ReqSetComment.start( string.Empty, str, (NReq_user_set_comment.ResponseData res) =>
		{
			InteractionBlocker.End();

			MLLoading.Hide();

			// NGワードが入力された場合
			if( 40 == res.header.error_code )
			{
				// ヘッダーエラーチェックを避けて文字をクリアして処理をする
				m_TxComment.text = string.Empty;
				// The modal stays open so the user can type another comment.
				m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert( CTX_COMMENT_NG, null, UIModalGeneralPurposeFlags.Caution );
			} else {
				// その他の通信エラー
				if( false == ErrorCheck.ResponceErrorCheck( res.header, true ) )
				{
					// The cached user detail is replaced only when both the response and the
					// cached user exist.
					if( res.user_detail != null &&
						Global.param.user != null )
					{
						Global.param.user.SetUserDetail( res.user_detail );
					}

					// モーダルをキャンセル扱いにして閉じる
					m_CommentInputData.m_Comment = res.user_detail != null ? res.user_detail.comment : str;
					m_CommentInputData.m_bEnable = true;
					GetComponent<UIModal>().Close();
				}
			}
		});
	}



	/// <summary>
	/// キャンセルボタンを押した
	/// 
	/// コメント入力はCloseを押したのと似たような結果になる。
	/// </summary>
	public void OnCancelClick()
	{
		// モーダルをキャンセル扱いにして閉じる
		m_CommentInputData.m_bEnable = false;
		// m_bEnable false lets the caller tell this close apart from a successful save, which
		// closes with it true.
		GetComponent<UIModal>().Close();
	}
}
