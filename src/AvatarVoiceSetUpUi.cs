/*
 * A panel for changing which voice lines a character uses. StartPanel and ShutPanel send the state
 * machine to a one-shot state, which runs its work, ends readiness and returns to _wait. When
 * shown with an AvatarEquipData, Init builds avatarVoice and fills the list. Clicking an entry
 * enables the change button, and ViewChange hands the selected entry to a decide panel. When the
 * panel is shown again with a VoiceParts, ChangeEnd writes that choice into avatarVoice and saves
 * it, so Init must already have run once.
 */
using UnityEngine;
using System;

/// <summary>
/// アバター装備画面メインクラス(ボイス変更用)
/// </summary>
public class AvatarVoiceSetUpUi : EquipMainUiBase
{

	/// <summary>武器装備ダイアログ</summary>
	public ML_PanelManager		MainPanelManager;
	/// <summary>
	/// Rows added in setList; ItemClick and ViewChange read its current selection through select.
	/// </summary>
	public VoiceItemList		m_item_list;
	public GameObject			changeButtonObj;
	private UIButton			changeButton;
	private AvatarEquipData		avatarEquipData;		///< ★装備品Index
	private VoiceParts			selectItem;				//現在選択されているボイスデータ
	private AvatarVoiceData		avatarVoice;			//編集するアバターのボイスデータ

	private void Awake ()
	{
		// The state machine is created only if none exists yet, then parked in _wait until
		// StartPanel or ShutPanel switches it.
		if(m_StateMachine == null)
			m_StateMachine = new SimpleStateMachine();

		m_StateMachine.Goto(_wait);
	}
	private void Update()
	{
		if(m_StateMachine != null)
			m_StateMachine.Update();
	}
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	/**
	 * @brief	終了演出を実行
	 *
	 * 呼ばれたら以下を実行すること。
	 * ・[カーソル位置保存]無しの場合、カーソルをトップの先頭位置に戻す。
	 * ・Add/Pop/Change/Nonで指定した演出を再生
	 * ・終了演出を再生
	 * ・終了演出が終わってから実行される、戻り先のUIのGoSTartPanelを呼ぶ。
	 */
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// An AvatarEquipData means a fresh entry into the screen, while a VoiceParts is taken as
		// the result of an edit made in the decide panel.
		if(m_ExData != null && m_ExData is AvatarEquipData)
		{
			avatarEquipData = (AvatarEquipData)m_ExData;
			dungionNowFlg	= avatarEquipData.dungionNow;
			Init();
		}
		else if(m_ExData != null && m_ExData is VoiceParts)
		{
			// ChangeEnd uses avatarVoice and changeButton, which are set only by Init.
			ChangeEnd((VoiceParts)m_ExData);
		}

		// Both branches, and an unrecognised m_ExData, end readiness and return to _wait, so this
		// state does its work once per show.
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	public void Init()
	{
		//ボタンの設定
		changeButton = changeButtonObj.GetComponent<UIButton>();
		// The change button starts disabled until a row is clicked, and is hidden altogether while
		// dungionNowFlg is set.
		changeButton.isEnabled = false;
		changeButtonObj.SetActive(!dungionNowFlg);
		
		//ボイスデータ格納
		NR_parts_user_character character = Global.param.user.GetUserCharacterData(avatarEquipData.user_character_id,true);
		// Holds the voice IDs edited on this screen; UpdateDB later writes them back.
		avatarVoice = new AvatarVoiceData(character);

		//リストデータを作成
		setList();
	}

	//リストデータ作成処理
	private void setList()
	{
		long user_character_id = avatarVoice.user_character_id;
		// The character record is fetched again only for its class check below.
		NR_parts_user_character character = Global.param.user.GetUserCharacterData(user_character_id,true);
		m_item_list.ClearItem();
		// The click callback is registered after clearing and before the rows are added.
		m_item_list.SetCallback(ItemClick);

		//通常攻撃(自動攻撃時)カテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_HAND, 		0, avatarVoice.attack_hand_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_HAND, 		1, avatarVoice.attack_hand_voice_id[1])
		);

		//通常攻撃(射撃)カテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_SHOOT, 		0, avatarVoice.attack_shoot_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_SHOOT, 		1, avatarVoice.attack_shoot_voice_id[1])
		);

		//アバタークラスがビシャモン以外
		if(character.character_class != 210)
		{
			// Each category adds slots 0 and 1, and level-up adds a single slot 0, so the list
			// gets 8 rows, or 7 when this category is skipped for class 210.
			m_item_list.AddVoiceTwo(
				new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_RIDE, 		0, avatarVoice.attack_rice_voice_id[0]),
				new VoiceExData(user_character_id, VoiceExData.TYPE.ATTACK_RIDE, 		1, avatarVoice.attack_rice_voice_id[1])
			);
		}
		//スキルカテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.SKILL, 				0, avatarVoice.skill_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.SKILL, 				1, avatarVoice.skill_voice_id[1])
		);
		//ダメージカテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.DAMAGE, 			0, avatarVoice.damage_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.DAMAGE, 			1, avatarVoice.damage_voice_id[1])
		);
		//敗北カテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.LOSE, 				0, avatarVoice.lose_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.LOSE, 				1, avatarVoice.lose_voice_id[1])
		);
		//勝利ボイスカテゴリ
		m_item_list.AddVoiceTwo(
			new VoiceExData(user_character_id, VoiceExData.TYPE.WIN, 				0, avatarVoice.win_voice_id[0]),
			new VoiceExData(user_character_id, VoiceExData.TYPE.WIN, 				1, avatarVoice.win_voice_id[1])
		);
		//レベルアップカテゴリ
		m_item_list.AddVoiceOne(
			new VoiceExData(user_character_id, VoiceExData.TYPE.LEVEL_UP,			0, avatarVoice.level_up_voice_id)
		);

		//リスト作成
		m_item_list.Reposition();
	}

	//アイテムクリック時
	public void ItemClick()
	{
		// The change button is enabled only outside a dungeon and when helper_user_id is 0.
		selectItem = m_item_list.select;
		if(!dungionNowFlg)
		{
			if(avatarEquipData.character.helper_user_id.Equals(0L))			
			{
				changeButton.isEnabled = true;
			}
		}
	}
	/** 表示変更ボタン	*/
	public void ViewChange()
	{
		selectItem = m_item_list.select;
		if(null == selectItem)
		{
			return;
		}
		NR_parts_user_character character = Global.param.user.GetUserCharacterData(avatarVoice.user_character_id,true);
		ML_UIPanelBase panel;
		if(character.character_class == 210)
		{
			// Class 210, which also drops a category in setList, opens UI_LIST_VOICE_DECIDE2
			// instead of UI_LIST_VOICE_DECIDE.
			panel = MainPanelManager.GetPanel((int)UI_LIST.UI_LIST_VOICE_DECIDE2);
		}
		else{
			panel = MainPanelManager.GetPanel((int)UI_LIST.UI_LIST_VOICE_DECIDE);
		}

		// The selected entry travels in m_ExData, then this panel is hidden while the decide panel
		// is shown.
		panel.m_ExData = selectItem;
		MainPanelManager.PanelChangeByGameObject(panel.gameObject,false);
		m_PanelManager.HidePanel(this.gameObject);
	}
	/** 編集終了時	 */
	private void ChangeEnd(VoiceParts changeItem)
	{
		// The list row is updated and the selection reset, so the change button is disabled again
		// until a new click.
		m_item_list.UpdateVoice(changeItem.ex_data);
		m_item_list.Reset();
		changeButton.isEnabled = false;
		// The edit is applied to avatarVoice and saved right away with no completion callback.
		avatarVoice.SetExData(changeItem.ex_data);
		SaveEquipVioce(null);
	}
	/** 画面を閉じるとき */
	public void SaveEquipVioce(System.Action action)
	{
		// The callback goes to UpdateDB unchanged; ChangeEnd passes null.
		avatarVoice.UpdateDB(action);
	}
}
