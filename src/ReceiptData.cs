/// <summary>
/// レシートデータを保持するクラス
/// </summary>
public class ReceiptData
{
	// Google内部でのレシートのID
	public string originalJson {
		get;
		set;
	}
	// Google内部でのレシートの署名
	public string signature {
		get;
		set;
	}
	// サーバで払い出したトランザクションID
	public string transactionId {
		get;
		set;
	}
	public void ShowDetails ()
	{

	}
}
