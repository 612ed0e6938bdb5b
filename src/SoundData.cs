/*
 * Serializable sound settings holding three on/off flags and three volumes, which default to on
 * and 0.5.
 */
using System;

/// <summary>
/// サウンドデータクラス.
/// </summary>
[Serializable]
public class SoundData
{
	/// <summary>
	/// サウンド設定のオンオフを取得するフラグ.
	/// </summary>
	public bool[] soundUseFlgs;

	/// <summary>
	/// サウンド設定の音量を取得するフラグ.
	/// </summary>
	public float[] soundVlaues;


	public SoundData()
	{
		this.soundUseFlgs = new bool[]{
			true,
			true,
			true
		};
		this.soundVlaues = new float[]{
			0.5f,
			0.5f,
			0.5f
		};
	}


	/// <summary>
	/// Copies each array element by element so the new object shares no arrays with the source; a
	/// null source or null array leaves that field null.
	/// </summary>
	public SoundData(SoundData data)
	{
		if (data != null) {
			if (data.soundUseFlgs != null) {
				int length = data.soundUseFlgs.Length;
				soundUseFlgs = new bool[length];
				for ( int i = 0; i < length; ++i ) {
					soundUseFlgs[i] = data.soundUseFlgs[i];
				}
			}
			if (data.soundVlaues != null) {
				int length = data.soundVlaues.Length;
				soundVlaues = new float[length];
				for ( int i = 0; i < length; ++i ) {
					soundVlaues[i] = data.soundVlaues[i];
				}
			}
		}
	}
}
