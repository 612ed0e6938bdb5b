/*
 * Stores a transaction id by serializing it with ReceiptSerializeUtil and saving it through
 * LocalFileManager under "dat", and deletes that entry on clear. Both load methods return
 * string.Empty.
 */
using UnityEngine;

namespace Torridex.MetalSaga.Billing
{
	/// <summary>
	/// アプリケーションのDataフォルダにレシートデータを保存する機能
	/// </summary>
	public static class ReceiptUtil
	{
		/// <summary>
		/// トランザクションIDを保存する
		/// </summary>
		public static bool SaveTransactionData (string i_transaction)
		{
			// A null id returns false without writing anything.
			if (i_transaction == null) {
				return false;
			}
			try {
				// MsgPackを使ってシリアライズ
				string str = ReceiptSerializeUtil.Serialize (i_transaction);
				LocalFileManager.SaveBF<string> ("dat", str);
				return true;
			} catch {
				return false;
			}
		}
		
		/// <summary>
		/// トランザクションIDをロードする
		/// </summary>
		public static string LoadTransactionData ()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// レシートデータをロードする
		/// </summary>
		public static string GetLatestBase64Receipt ()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// 保存した署名とレシートデータを削除する
		/// </summary>
		public static void ClearTransactionData ()
		{
			LocalFileManager.Delete ("dat");
		}
	}
}
