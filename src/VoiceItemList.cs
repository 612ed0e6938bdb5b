/*
 * Builds a scrolling grid of voice rows from prefabs and remembers which VoiceParts the user last
 * clicked. The OK button is enabled only while such a selection exists. Rows are added with
 * AddVoiceOne, AddVoiceTwo or AddVoice and then laid out with Reposition. Every part reports
 * clicks to onClick, which stores the selection and fires the callback given to SetCallback.
 * UpdateVoice swaps one slot's data in place by matching its type and index.
 */
using System.Collections.Generic;
using System;
using UniLinq;
using UnityEngine;

/// <summary>
/// ボイスリスト全体表示管理クラス
/// </summary>
public class VoiceItemList : MonoBehaviour {
	public UIScrollView m_scrollview;
	public UIButton m_bt_ok;
	public int m_group; // ToggleGroupID
	[Header( "Prefab" )]
	public VoiceItemListItem m_item_one_prefab; // １項目表示用prefab
	public VoiceItemListItem m_item_two_prefab; // ２項目表示用prefab

	private VoiceParts m_select;    // 選択しているアイテム
	/// <summary>
	/// Instantiated row objects: ClearItem destroys them, GetCount counts them and UpdateVoice
	/// searches them.
	/// </summary>
	private List<GameObject> m_list = new List<GameObject>();
	private Action m_callback;

	public VoiceParts select {
		get { return m_select; }
	}

	/// <summary>
	/// 全ての項目を消し去る
	/// </summary>
	public void ClearItem() {
		m_list.Do( e => {
			// DestroyImmediate removes the rows within this frame, so a Reposition right after
			// rebuilding does not still see the old children.
			DestroyImmediate( e );
		} );
		m_list.Clear();
		// No row remains to be picked, so the OK button is turned off.
		setButton(false);
	}

	public void SetCallback( Action callback ) {
		m_callback = callback;
	}

	/// <summary>
	/// １項目ボイスのリストを追加
	/// </summary>
	/// <param name="data"></param>
	public void AddVoiceOne( VoiceExData data ) {
		GameObject obj = NGUITools.AddChild( gameObject, m_item_one_prefab.gameObject );
		VoiceItemListItem item = obj.GetComponent<VoiceItemListItem>();
		item.SetTitle( data.m_type );
		// Single-entry rows use only part slot 0.
		item.SetParts( 0, data, onClick );
		item.SetGroupNo( m_group );
		m_list.Add( obj );
	}

	// ２項目ボイスのリストを追加
	public void AddVoiceTwo( VoiceExData data_0, VoiceExData data_1 ) {
		GameObject obj = NGUITools.AddChild( gameObject, m_item_two_prefab.gameObject );
		VoiceItemListItem item = obj.GetComponent<VoiceItemListItem>();
		// Both entries share one title, taken from data_0's type alone.
		item.SetTitle( data_0.m_type );
		item.SetParts( 0, data_0, onClick );
		item.SetParts( 1, data_1, onClick );
		item.SetGroupNo( m_group );
		m_list.Add( obj );
	}

	/// <summary>
	/// データを追加
	/// </summary>
	/// <param name="data"></param>
	public void AddVoice( VoiceExData data ) {
		GameObject obj = NGUITools.AddChild( gameObject, m_item_one_prefab.gameObject );
		VoiceItemListItem item = obj.GetComponent<VoiceItemListItem>();

		// A null master record (built from an empty voice id) is shown as an unequip entry with
		// the given label instead of a voice.
		if ( data.m_mst_voice == null ) {
			item.SetPartsNone( 0, data, "装備を外す", onClick );
		}
		else {
			item.SetParts( 0, data, onClick );
		}

		item.SetGroupNo( m_group );
		m_list.Add( obj );
	}

	/// <summary>
	/// 再配置
	/// </summary>
	public void Reposition() {
		// Needs a UIGrid on this same object; ResetPosition then scrolls the view back to its
		// start.
		UIGrid grid = base.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	void onClick( VoiceParts voice_parts ) {
		m_select = voice_parts;
		// The callback runs before the button is enabled, and select already returns the new part.
		if ( m_callback != null ) {
			m_callback();
		}
		setButton(true);
	}

	public int GetCount() {
		return m_list.Count;
	}

	/// <summary>
	/// 選択状態に戻す
	/// </summary>
	public void Reset() {
		UIToggle toggle = UIToggle.GetActiveToggle( m_group );
		if ( toggle != null ) {
			// Allowing none lets the group's active toggle be switched off; restoring it
			// afterwards means user clicks cannot leave the group empty.
			toggle.optionCanBeNone = true;
			toggle.value = false;
			toggle.optionCanBeNone = false;
		}

		setButton(false);
		m_select = null;
	}

	/// <summary>
	/// ボイスデータを更新する
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>
	public bool UpdateVoice( VoiceExData data ) {
		// Scans every part of every row; the first part whose type and index both match gets the
		// new data and true is returned, and false means no slot matched, as after ClearItem.
		foreach ( GameObject obj in m_list ) {
			VoiceItemListItem item = obj.GetComponent<VoiceItemListItem>();
			foreach ( VoiceParts voice in item.m_parts ) {
				if ( voice.ex_data.m_type == data.m_type && voice.ex_data.m_index == data.m_index ) {
					voice.SetVoice( data, onClick );
					return true;
				}
			}
		}
		return false;
	}

	#region PRIVATE

	void setButton( bool is_select ) {
		// Without an OK button assigned, selection still works and only the button update is
		// skipped.
		if ( m_bt_ok != null ) {
			m_bt_ok.isEnabled = is_select;
		}
	}

	#endregion
}
