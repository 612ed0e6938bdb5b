/*
 * Sorts server response headers into error and non-error cases, and shows a generic alert modal
 * for connection errors. A header counts as an error only when its status is exactly "fatal". The
 * dictionary overload first runs a caller handler matched on error_code, whatever the status, and
 * only then falls back to that test. The modal path saves and ends input blocking, then creates a
 * modal root from Resources. When the modal closes, it restores the blocking, runs the caller's
 * callback and destroys the root.
 */
using System;
using System.Text;
using System.Collections.Generic;


public static class ErrorCheck
{
	/// <summary>Server error codes of the shop and sell requests (MLErrorCode numbers).</summary>
	public enum USER_ERROR
	{
		SHOP_GOLD_NOT_MATCH = MLErrorCode.ERROR_CODE_GOLD_NOT_MATCH,
		SHOP_STOCK_SHORTAGE = MLErrorCode.ERROR_CODE_USER_TOOL_NUMBER_NOT_ENOUGH,
		SHOP_TOOL_MISSING = MLErrorCode.ERROR_CODE_USER_TOOL_NOT_EXISTS,
		SHOP_ITEM_LOCKED = MLErrorCode.ERROR_CODE_USER_TOOL_LOCK_ON,
	}

	/// <summary>header.error_code values (MLErrorCode numbers).</summary>
	public enum NR_parts_header_code
	{
		SHORT_MONEY = MLErrorCode.ERROR_CODE_NOT_ENOUGH_GOLD,
	}

	public	static bool	m_bErrorPopup { get; private set; }

	// エラーを確認したら、呼び出す.
	public static void EndErrorPopup()
	{
		m_bErrorPopup	= false;
	}

	// 通信エラーなら、切り分ける.
	public static bool ResponceErrorCheck(NR_parts_header i_header, bool i_bErrorProcess=true)
	{
		// Any other status, including null or "Fatal", returns false. With i_bErrorProcess false,
		// a fatal header returns true without the dump.
		if (i_header.status != "fatal") {
			return false;
		}

		if(!i_bErrorProcess){
			return true;
		}

		_dumpErrorMessage(i_header);

    	return true;
	}

	// 通信エラーのうち、指定したエラーを処理
	public static bool ResponceErrorCheck(NR_parts_header i_header, Dictionary<int,Action> i_errorProcessAction)
	{
		// The dictionary must not be null. A listed code runs its action and returns true even
		// when the status is not "fatal". A code not listed returns true only for a fatal header.
		if( i_errorProcessAction.ContainsKey( i_header.error_code ) )	
		{
			i_errorProcessAction[i_header.error_code]();

			return true;
		}

		if( ResponceErrorCheck(i_header, true) ){
			return true;
		}

		return false;
	}

	// 通信接続・通信して送られることのないエラー時処理
	// ここで、エラー画面へのジャンプのためのダイアログを出さない。
	// それはクライアント側から出す仕掛け。
	public static void ResponceConnectErrorCheck(NR_parts_header i_header, String i_StackTrace="", Action i_callback = null)
	{
		// Builds the alert text from error_code and error_message and uses the default flags.
		ResponceConnectErrorCheck(
			"エラー"+i_header.error_code+"\n"+i_header.error_message+"\n" + "OKを押すともう一度通信を行います。",
			i_callback,
			UIModalGeneralPurposeFlags.Default
		);
	}

	// 汎用エラー表示.
	public static void ResponceConnectErrorCheck(String i_Message="", Action i_callback=null, UIModalGeneralPurposeFlags flag = UIModalGeneralPurposeFlags.Default)
	{
		var obj_base = UnityEngine.Resources.Load("Prefabs/Common/NGUI/UIModalRoot") as UnityEngine.GameObject;
		// If the prefab fails to load, no modal is shown and i_callback is never called.
		if (null != obj_base) {
			// Saves the current interaction-blocking nest and ends blocking before the modal
			// appears; NestReproduce in the close handler restores it.
			InteractionBlocker.NestSaveAndCancel();
			InteractionBlocker.End();
			var modalRoot = UnityEngine.Object.Instantiate(obj_base) as UnityEngine.GameObject;
			var modalManagerTrans = modalRoot.transform.FindChild("Modal Manager");

			if(null != modalManagerTrans){
				modalManagerTrans.GetComponent<UIModalManager>().depth = 256;
				var btns = modalManagerTrans.GetComponent<UIModalGeneralPurpose>().Alert(
					i_Message,
					()=>{
						// This runs once the close animation finishes (OnCloseFinished). Blocking
						// is restored before the callback runs, and the root is destroyed after
						// it.
						InteractionBlocker.NestReproduce();
						if(i_callback != null){
							i_callback();
						}
						// delete modalRoot.
						if (null != modalRoot){
							UnityEngine.Object.Destroy(modalRoot);
						}
					},
					UIModalCallbackTiming.OnCloseFinished,
					flag
				).Buttons;

				// During the tutorial, each alert button is registered with the tutorial GUI as a
				// one-time click.
				if( MLTutorialManager.bTutorial )
				{
					UIButton[]  btn_array = btns;
					for( int i = 0 ;i < btn_array.Length; i++ )
					{
						MLTutorialGUI.ActiveteBtn( btn_array[i], null, BtnClick.Once );
					}
				}

			}
		}
	}

	// エラーダンプ
	public static void DumpResponceError(NR_parts_header i_header)
	{
		_dumpErrorMessage(i_header);
	}

	// 接続時エラーダンプ
	public static void ClientErrorCheckByConnection(int i_ErrorCode, String i_Condition="", String i_StackTrace="")
	{
	}

	////////////////////////////////////////////////////////////////////////
	//						internal method.							  //
	////////////////////////////////////////////////////////////////////////
	private static void _dumpErrorMessage( NR_parts_header i_heade)
	{
		String	errprCheckText	= "このエラーは通信レスポンスによるものです";

		StringBuilder	sb	 = new StringBuilder();
		sb.AppendLine("☆☆☆☆☆☆☆エラー発生☆☆☆☆☆☆☆☆");
		sb.AppendLine("*****************************************");
		sb.AppendLine("クライアントバージョン:"		+SysDef.GetVersion() );
		sb.AppendLine("エラーコード:"					+i_heade.error_code );
		sb.AppendLine("エラーメッセージ:"				+i_heade.error_message );
		sb.AppendLine("エラーチェックメッセージ:"		+errprCheckText );
		sb.AppendLine("*****************************************");
	}
	// 接続状態以外のエラー
	private static void _dumpErrorClient( int i_errorCode, Exception i_E=null, String i_Condition="", String i_StukTrace="")
	{
		StringBuilder	sb	 = new StringBuilder();
		sb.AppendLine("☆☆☆☆☆☆☆エラー発生☆☆☆☆☆☆☆☆");
		sb.AppendLine("*****************************************");
		sb.AppendLine("クライアントバージョン:"		+SysDef.GetVersion() );
		sb.AppendLine("エラーコード:"					+i_errorCode );
		sb.AppendLine("エラー説明:"					+i_Condition );
		if(i_E != null){
			sb.AppendLine("エラーメッセージ:"				+i_E.Message );
		}
		sb.AppendLine("エラーチェックメッセージ:"		+"このエラーはクライアント内部で発生したものです" );
		sb.AppendLine("*****************************************");
	}
}
