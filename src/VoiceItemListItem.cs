/*
 * One row of the voice list. It forwards data and the click handler to its VoiceParts by position,
 * shows only the title sprite for the voice type, and puts every part into one toggle group.
 */
using System.Collections.Generic;
using System;
using UniLinq;
using UnityEngine;

/// <summary>
/// ボイスリスト項目の管理クラス
/// </summary>
public class VoiceItemListItem : MonoBehaviour {
	public List<UISprite> m_sp_title_list;            // タイトルリスト
	public List<VoiceParts> m_parts;               // パーツクラスリスト

	public void SetParts( int index, VoiceExData data, Action<VoiceParts> action ) {
		// index must lie within m_parts, so a single-entry prefab accepts only 0.
		m_parts[index].SetVoice( data, action );
	}

	public void SetPartsNone( int index, VoiceExData data, string msg, Action<VoiceParts> action ) {
		m_parts[index].SetVoiceNone( data, msg, action );
	}

	public void SetTitle( VoiceExData.TYPE type ) {
		// ATTACK_HAND (1) enables sprite 0; a type beyond the list hides every title sprite.
		int _index = (int)type - 1;
		if ( m_sp_title_list != null ) {
			for ( int i = 0; i < m_sp_title_list.Count; i++ ) {
				m_sp_title_list[i].enabled = (i == _index);
			}
		}
	}

	public void SetGroupNo( int group ) {
		m_parts.Do( e => e.SetToggleGroup( group ) );
	}

	public void ResetSelect() {
		m_parts.Do( e => e.SetToggleSelection( false ) );
	}
}
