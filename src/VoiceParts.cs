/*
 * Shows one voice slot with its icon, name and cv label, and plays a sample of it. A
 * SimpleStateMachine driven by Update returns to _wait after each setup and moves to _play when
 * the play button is clicked. _play starts the voice and lights the play toggle, then polls
 * AudioManager each frame until playback ends and goes back to _wait. ClickItem hands this part to
 * the handler given at setup.
 */
using System;
using UnityEngine;

/// <summary>
/// ボイスパーツクラス
/// </summary>
public class VoiceParts : ItemBase {
	/// <summary>
	/// All play toggles share this group, so lighting one part's play indicator switches off any
	/// other part's indicator.
	/// </summary>
	private const int GROUP_TOGGLE = 101;

	public UISprite m_sp_icon;
	public UILabel m_tx_name;
	public UILabel m_tx_cv;
	public UISprite m_sp_cv;
	public UIButton m_btn_voice;
	public UISpriteAnimation m_anim_voice;

	private UIToggle m_VoiceToggle;
	private Action<VoiceParts> m_action;  // アイテム選択時のアクション
	private SimpleStateMachine m_sm = new SimpleStateMachine();
	private VoiceExData m_ex_data;

	public VoiceExData ex_data {
		get { return m_ex_data; }
	}

	void Start() {
		m_VoiceToggle = m_btn_voice.GetComponent<UIToggle>();
		// Allowing none lets _play switch the toggle off once playback ends.
		m_VoiceToggle.optionCanBeNone = true;
		m_VoiceToggle.group = GROUP_TOGGLE;
		m_anim_voice.framesPerSecond = 3;
	}

	void Update() {
		m_sm.Update();
	}

	#region 表示設定

	/// <summary>
	/// ボイスアイテムを設定
	/// </summary>
	/// <param name="ex_data"></param>
	[HideInInspector]
	public void SetVoice( VoiceExData ex_data, Action<VoiceParts> action ) {
		m_ex_data = ex_data;
		m_action = action;
		NR_parts_mst_voice mst_voice = ex_data.m_mst_voice;
		if ( mst_voice != null ) {
			// A gender of 1 picks the M icon; any other value picks the F icon.
			m_sp_icon.spriteName = mst_voice.voice_pack.gender == 1 ? "iEquipVoiceM" : "iEquipVoiceF";
			m_tx_name.text = mst_voice.GetNameForDisplay();
			m_tx_cv.text = mst_voice.voice_pack.cv;
			m_sp_cv.enabled = true;
			m_btn_voice.isEnabled = true;
		}
		else {
			// Without a master record the slot shows placeholder text and the play button is
			// disabled.
			SetVoiceNone( ex_data, "装備していません", action );
		}
		m_sm.Goto( _wait );
	}

	/// <summary>
	/// 外す用
	/// </summary>
	[HideInInspector]
	public void SetVoiceNone( VoiceExData ex_data, string msg, Action<VoiceParts> action ) {
		m_ex_data = ex_data;
		m_action = action;
		m_sp_icon.spriteName = MLIcon.GetBlankIcon();
		m_tx_name.text = msg;
		m_tx_cv.text = string.Empty;
		m_sp_cv.enabled = false;
		// Disabling the play button keeps an empty slot from playing anything.
		m_btn_voice.isEnabled = false;
		m_sm.Goto( _wait );
	}
	#endregion

	#region クリック処理

	public void ClickItem() {
		if ( m_action != null ) {
			m_action( this );
		}
	}

	public void ClickPlay() {
		// Start fills m_VoiceToggle, so play is ignored before it has run, and it is also ignored
		// for a slot with no voice.
		if ( m_VoiceToggle == null ) {
			return;
		}
		if ( m_ex_data.m_mst_voice == null ) {
			return;
		}
		m_sm.Goto( _play );
	}

	public void ChangeToggle() {
		// The animation is visible only while this toggle is on, and it is also hidden when
		// another toggle in the group takes over.
		bool isDisplay = UIToggle.current.value;
		m_anim_voice.gameObject.SetActive( isDisplay );
	}

	#endregion

	#region  ステートマシン

	void _wait( bool i_bFirst ) {
	}

	void _play( bool i_bFirst ) {
		// The voice starts only on the first frame of the state; later frames wait for the shared
		// voice source to report PlayEnd.
		if ( i_bFirst ) {
			AudioManager.PlayVoice( m_ex_data.m_mst_voice.voice_file, true );
			m_VoiceToggle.value = true;
		}
		else {
			if ( AudioManager.Voice.status == CriAtomSource.Status.PlayEnd ) {
				m_VoiceToggle.value = false;
				m_sm.Goto( _wait );
			}
		}
	}

	#endregion
}
