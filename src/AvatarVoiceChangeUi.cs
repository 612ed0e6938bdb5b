/*
 * Lets the player choose a voice for one voice slot of a character. _beforeShowPanel takes
 * VoiceParts from m_ExData, and Init fills the character header, shows the equipped voice and
 * builds m_items: the equipped entry first when it has master data, then every master voice of the
 * same type that belongs to an owned voice pack and is not already equipped by the character.
 * m_items is shown twenty per page through m_page and m_item_list. Back and EquipItem both return
 * to the equipment panel, passing the original parts or the list's selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class AvatarVoiceChangeUi : PartyViewUiBase
{
	/// <summary>
	/// Page n shows m_items indices n*20 to n*20+19.
	/// </summary>
	const int PAGE_ITEM_MAX = 20;	//ページ表示するパーツ数
	[Space(5)]
	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public UILabel genderLabel;
	public UILabel levelLabel;
	public UIButton changeButton;

	public VoiceParts m_equip_voice;
	public UISprite m_sp_equip_icon;				//装備中に表示
	public UILabel m_tx_none;						//装備ボイスが無い場合に表示
	public VoiceItemList m_item_list;				// ボイス表示セルスクロールリスト
	public ML_UIPageChange m_page;

	List<VoiceExData> m_items = new List<VoiceExData>();

	#region Unity methods
	void Awake()
	{
		if (m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	void Update()
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}
	#endregion


	#region implement methods
	[HideInInspector]
	/// <summary>開始処理</summary>
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]
	/// <summary>終了処理</summary>
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	#endregion


	#region State methods
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// Init runs only for VoiceParts; anything else leaves the previous list on screen.
		if (m_ExData != null && m_ExData is VoiceParts)
		{
			Init((VoiceParts)m_ExData);
		}
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	#endregion


	#region original methodes
	void Init(VoiceParts parts)
	{
		VoiceExData data = parts.ex_data;
		NR_parts_user_character character = Global.param.user.GetUserCharacterData(data.m_user_character_id);
		NR_parts_user_character_param character_param = Global.param.user.GetUserCharacterParamData(data.m_user_character_id);

		nameLabel.text = character.name;
		levelLabel.text = character_param.level.ToString();
		if (genderLabel != null) genderLabel.text = ((AvatarDataUtil.GENDER)character.gender).ToString();
		if (classSprite != null) classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)character.character_class).ToString();
		if (classNameSprite != null) classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)character.character_class).ToString();

		m_equip_voice.SetVoice(data, null);
		// The equipped mark shows only when the equipped voice has master data.
		m_sp_equip_icon.enabled = (data.m_mst_voice != null);

		createItemInfo(data, character);
		reloadList();
	}

	void createItemInfo(VoiceExData data, NR_parts_user_character character)
	{
		m_items.Clear();

		// ユーザーが持っているボイスパックのID一覧
		List<string> voice_pack_ids = new List<string>();
		// Pack ids the user owns, used below to filter master voices.
		Global.param.user.user_voice_pack_list.Do(e => voice_pack_ids.Add(e.Value.voice_pack_id));

		// 装備中のボイスがマスターに存在する場合は先頭で表示
		if (data.m_mst_voice != null)
		{
			// The equipped voice is listed first, carrying an empty voice id.
			m_items.Add(new VoiceExData(data.m_user_character_id, data.m_type, data.m_index, string.Empty));
		}

		// キャラ装備と被ってないもので自分が所持しているボイスパックに含まれているもの
		string[] equip_ids = AvatarVoiceData.GetEquipId(data.m_type, character);
		Global.param.master.mst_voice_list
					.Where(e => e.Value.type == (int)data.m_type)
					.Do(e =>
						// 被ってなく、所持しているボイスとタイプが同じ場合に追加
						{
							if (!equip_ids.Contains(e.Value.voice_id) && voice_pack_ids.Contains(e.Value.voice_pack_id))
							{
								m_items.Add(new VoiceExData(data.m_user_character_id, data.m_type, data.m_index, e.Value.voice_id));
							}
						}
					);

		updateNoneMsg();
	}

	void setList()
	{
		m_item_list.ClearItem();
		// Clamps to the list end, so the last page may hold fewer than twenty cells.
		int page_start = m_page.now * PAGE_ITEM_MAX;
		int page_end = page_start + PAGE_ITEM_MAX;

		for (int i = page_start; i < page_end; i++)
		{
			if (i >= m_items.Count) break;
			m_item_list.AddVoice(m_items[i]);
		}
		m_item_list.Reposition();
	}

	void reloadList()
	{
		updatePage(0, m_items.Count);
		setList();
	}

	void setPage(int page_now)
	{
		updatePage(page_now, m_items.Count);
	}

	void updatePage(int page_now, int item_num)
	{
		int page_max;
		// 45 items give ceil(2.25) = 3 pages; 0 or 1 item gives 1 page and exactly 20 gives 1.
		if (item_num > 1)
		{
			page_max = (int)Math.Ceiling((double)(item_num / (double)PAGE_ITEM_MAX));
		}
		else
		{
			page_max = 1;
		}
		m_page.max = page_max;
		m_page.now = page_now;
	}

	void updateNoneMsg()
	{
		if (m_items.Count == 0)
		{
			m_tx_none.text = "ボイスを所持していません";
		}
		else
		{
			m_tx_none.text = string.Empty;
		}
	}

	public void Back()
	{
		changePanel(m_equip_voice);
	}

	public void EquipItem()
	{
		changePanel(m_item_list.select);
	}

	void changePanel(VoiceParts parts)
	{
		NR_parts_user_character character = Global.param.user.GetUserCharacterData(parts.ex_data.m_user_character_id);
		ML_UIPanelBase panel;
		// Only class exactly 210 goes to the Anima panel; every other class, including those above
		// 210, goes to the Human panel.
		if (character.character_class == 210)
		{
			panel = m_PanelManager.GetPanel((int)MLPartyPanelManager.Panel_Kind.AnimaEquipmentViewUi);
		}
		else
		{
			panel = m_PanelManager.GetPanel((int)MLPartyPanelManager.Panel_Kind.HumanEquipmentViewUi);
		}
		panel.m_ExData = parts;
		m_PanelManager.PanelChangeByGameObject(panel.gameObject);
	}

	/// <summary>
	/// Redraws the cells for the page that m_page now holds.
	/// </summary>
	public void onChangePage()
	{
		setList();
	}
	#endregion
}
