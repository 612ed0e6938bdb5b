/*
 * Holds one voice slot of a user character: its situation type, a slot index and a voice id. The
 * master voice record is looked up at construction only when the id is non-empty, and is otherwise
 * left null, which the list code treats as an unequipped slot.
 */
using System;

/// <summary>
/// ボイスの拡張データクラス
/// </summary>
public class VoiceExData {
	public long m_user_character_id;
	public TYPE m_type;
	public int m_index;
	public string m_voice_id;

	public NR_parts_mst_voice m_mst_voice;

	public VoiceExData( long user_character_id, TYPE type, int index, string voice_id ) {
		m_user_character_id = user_character_id;
		m_type = type;
		m_index = index;
		m_voice_id = voice_id;

		if ( String.IsNullOrEmpty( voice_id ) ) {
			m_mst_voice = null;
		}
		else {
			m_mst_voice = Global.param.master.GetMstVoiceData( voice_id, true );
		}
	}

	/// <summary>
	/// Values start at 1 because VoiceItemListItem.SetTitle subtracts 1 to pick the title sprite,
	/// so LEVEL_UP (8) selects sprite 7.
	/// </summary>
	public enum TYPE {
		ATTACK_HAND = 1,        // 近接攻撃
		ATTACK_SHOOT = 2,       // 遠隔攻撃
		ATTACK_RIDE = 3,        // 騎乗攻撃
		SKILL = 4,              // スキル
		DAMAGE = 5,             // 被ダメージ
		LOSE = 6,               // 敗北
		WIN = 7,                // 勝利
		LEVEL_UP = 8,           // 戦闘終了時のレベルアップ演出
	}
}
