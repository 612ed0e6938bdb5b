using System;

/// <summary>
/// 通知データクラス.
/// </summary>
[Serializable]
public class NoticeData
{
	/// <summary>
	/// 通知タイプ.
	/// </summary>
	public enum notice : int {
		/// <summary>
		/// フレンド申請通知.
		/// </summary>
		Flend = 0,
		/// <summary>
		/// 開発終了.
		/// </summary>
		DevelopFinish,
		/// <summary>
		/// 分解終了.
		/// </summary>
		DecompotionFinish,
		/// <summary>
		/// キャンペーン＆ニュース.
		/// </summary>
		Campaign,
	}

	/// <summary>
	/// 通知フラグ値.
	/// </summary>
	public bool[] notificationFlgs;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public NoticeData()
	{
		// Four entries, one per notice value, all on by default.
		this.notificationFlgs = new bool[]{
			true,
			true,
			true,
			true
		};
	}
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="data">Data.</param>
	public NoticeData(NoticeData data)
	{
		// A null source or null flags leaves notificationFlgs null rather than defaulted.
		if (data != null && data.notificationFlgs != null) {
			int length = data.notificationFlgs.Length;
			notificationFlgs = new bool[length];
			for ( int i = 0; i < length; ++i ) {
				notificationFlgs[i] = data.notificationFlgs[i];
			}
		}
	}
}
