/*
 * Three battle list row views, for skills, tools and weapons, fill their sprites and labels from a
 * parameter and store a description and an enabled flag. On click, each passes both values to the
 * callback given at setup. Disabled rows are only tinted grey, so clicks still reach the callback,
 * and the callback decides what to do.
 */
using UnityEngine;

///////////////////////////////////////////////////////
public class MLUIBattleSkillListItem : MLMonoBehaviour {

	public UISprite m_sp_icon = null;
	public UILabel m_tx_name = null;
	public UILabel m_tx_num = null;
	public UIButton m_btn = null;
	public UILabel m_tx_lv = null;
	public UISprite m_sp_lvmax = null;
	[Header("dungeon_use")]
	public UITexture m_tex = null;
	
	private System.Action<string, bool> m_action = null;
	private string m_description;
	private bool m_is_enable = false;

	[HideInInspector]
	public void SetItem(MetalActiveSkillParam param, bool is_enable, System.Action<string, bool> action)
	{
		NR_parts_user_character_skill skill_data = Global.param.user.GetUserCharacterSkillData(param.user_character_skill_id, true);
		// A missing user skill record yields id 0, which later skips the avatar photo.
		long user_character_id = skill_data != null ? skill_data.user_character_id : 0;
		setParam(param.category, param.master, user_character_id, param.use_num);

		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	[HideInInspector]
	public void SetItem(BattleSkillParam param, bool is_enable, System.Action<string, bool> action)
	{
		// Battle skill params carry no user character, so the avatar texture is left as it is.
		setParam(param.category, param.master, 0, param.use_num);

		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	/// <summary>
	/// Fills the row from master data. When a texture slot exists and user_character_id is nonzero,
	/// it shows that character's cached avatar photo, or hides the texture if no photo exists.
	/// </summary>
	private void setParam(NR_parts_mst_skill mst_skill, NR_parts_mst_skill_detail mst_skill_detail, long user_character_id, int use_num)
	{
		m_tx_name.text = mst_skill_detail.name;
		// A use_max of 0 shows "--/--"; otherwise, for example, use_num 2 and use_max 5 give
		// "2/5".
		if (mst_skill_detail.use_max == 0) {
			m_tx_num.text = "--/--";
		} else {
			m_tx_num.text = use_num + "/" + mst_skill_detail.use_max;
		}
		m_description = mst_skill_detail.description;
		m_sp_icon.spriteName = MLIcon.GetSkillIcon(mst_skill.category);
		AppUtility.SetMaxSkill(m_tx_lv, m_sp_lvmax, mst_skill.skill_id, mst_skill_detail.level);

		if (m_tex != null && user_character_id != 0) {
			AvatarModelData avatarModel = null;
			// Avatar data is keyed by the id as a string.
			if (AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(user_character_id.ToString())) {
				avatarModel = AvatarAssemblerAPI.AvatarsDatas.avatars[user_character_id.ToString()];
			}
			if (avatarModel != null && avatarModel.photo != null) {
				m_tex.mainTexture = avatarModel.photo;
				m_tex.enabled = true;
			} else {
				m_tex.enabled = false;
			}
		}
	}

	/// <summary>
	/// This fires even for disabled rows and passes the enable flag, so the callback can tell the
	/// two cases apart.
	/// </summary>
	public void OnClick()
	{
		if (m_action != null) {
			m_action.Invoke(m_description, m_is_enable);
		}
	}

	/// <summary>
	/// Setting default, hover and pressed to the same color keeps the tint from changing on hover
	/// or press.
	/// </summary>
	private void enableButton(UIButton btn, bool is_enable)
	{
		Color color = is_enable ? Color.white : Color.grey;
		btn.defaultColor = color;
		btn.hover = color;
		btn.pressed = color;
	}
}

///////////////////////////////////////////////////////
public class MLUIBattleToolListItem : MLMonoBehaviour {

	public UISprite m_sp_icon = null;
	public UISprite m_sp_rarity = null;
	public UILabel m_tx_name = null;
	public UILabel m_tx_num = null;
	public UISprite m_sp_new = null;
	public UISprite m_sp_dog = null;
	public UIButton m_btn = null;

	private System.Action<string, bool> m_action = null;
	private string m_description;
	private bool m_is_enable = false;
	
	public void SetItem(BattleToolParam param, bool is_enable, System.Action<string, bool> action)
	{
		// Every tool SetItem overload passes false for is_new and show_dog, so the new and dog
		// markers stay hidden in these rows.
		SetItemById(param.data.tool_id, param.num, false, false);
		m_description = param.master.description;

		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	public void SetItem(NR_parts_user_tool user_item, bool is_enable, System.Action<string, bool> action)
	{
		SetItemById(user_item.tool_id, user_item.num, false, false);
		// The description comes from the item's master data and not from SetItemById.
		m_description = user_item.master_data.description;

		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	public void SetItem(BattleTankShellParam param, bool is_enable, System.Action<string, bool> action)
	{
		SetItemById(param.data.tank_shell_id, param.bullet_num, false, false);
		m_description = param.data.description;
		
		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	public void SetItem(NR_parts_user_tank_shell user_item, bool is_enable, System.Action<string, bool> action)
	{
		SetItemById(user_item.tank_shell_id, user_item.num, false, false);
		m_description = user_item.master_data.description;
		
		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	public void SetItemById(string item_id, int num, bool is_new, bool show_dog)
	{
		// An empty id returns before anything is written and leaves the row's previous display,
		// while the callers still set the description and button state afterward.
		if (item_id == string.Empty) {
			return;
		}

		IItemPropertyMaster item_property = AppUtility.GetIItemPropertyMaster(item_id);
		bool show_new = false;
		// The new marker needs both the caller's request and AppUtility reporting the item as new.
		if (is_new && AppUtility.IsNewItem(item_id)) {
			show_new = true;
		}

		setParam(
			item_property.GetNameForDisplay(),
			item_property.icon,
			num,
			item_property.rarity,
			show_new,
			show_dog);
	}

	private void setParam(string name, string icon, int num, int rarity, bool show_new, bool show_dog)
	{
		// An empty icon name falls back to the blank sprite, and a rarity of 0 or less hides the
		// rarity sprite.
		if (icon != string.Empty) {
			m_sp_icon.spriteName = icon;
		} else {
			m_sp_icon.spriteName = "iconBlank";
		}
		
		if (rarity > 0) {
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rarity);
		} else {
			m_sp_rarity.enabled = false;
		}

		m_tx_name.text = name;
		m_tx_num.text = num.ToString();
		m_sp_new.enabled = show_new;
		m_sp_dog.enabled = show_dog;
	}

	public void OnClick()
	{
		if (m_action != null) {
			m_action.Invoke(m_description, m_is_enable);
		}
	}

	[HideInInspector]
	public void InvalidButton()
	{
		// Hides the toggle's active sprite and, if present, turns off the press offset, so the
		// button no longer shows a selected state or shifts when pressed.
		UIToggle btn_toggle = m_btn.GetComponent<UIToggle>();
		btn_toggle.activeSprite.gameObject.SetActive(false);
		
		UIButtonOffset btn_offset = m_btn.GetComponent<UIButtonOffset>();
		if (btn_offset != null) {
			btn_offset.enabled = false;
		}
	}

	private void enableButton(UIButton btn, bool is_enable)
	{
		Color color = is_enable ? Color.white : Color.grey;
		btn.defaultColor = color;
		btn.hover = color;
		btn.pressed = color;
	}
}

///////////////////////////////////////////////////////
public class MLUIBattleWeaponListItem : MLMonoBehaviour {

	public UISprite m_sp_icon = null;
	public UISprite m_sp_rarity = null;
	public UILabel m_tx_name = null;
	public UILabel m_tx_enhance_num = null;
	public UILabel m_tx_num = null;
	public UIButton m_btn = null;

	private System.Action<string, bool> m_action = null;
	private string m_description;
	private bool m_is_enable = false;

	public void SetItem(UIBattleWeaponParam param, bool is_enable, bool hide_bullet, System.Action<string, bool> action)
	{
		// Rows with user weapon id 0 are left untouched. Otherwise the table type picks tank parts
		// or character weapon data for the icon and description.
		if (param.m_user_weapon_id == 0) {
			return;
		}

		string icon = "iconBlank";
		if (param.m_table_type == MLConstantEnum.TABLE_TYPE.TANK_PARTS) {
			NR_parts_user_tank_parts data = Global.param.user.GetUserTankPartsData(param.m_user_weapon_id, true);
			icon = data.icon;
			m_description = data.description;
		} else {
			NR_parts_user_character_weapon data = Global.param.user.GetUserCharacterWeaponData(param.m_user_weapon_id, true);
			icon = data.icon;
			m_description = data.description;
		}
		m_sp_icon.spriteName = icon;

		if (param.m_rarity > 0) {
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(param.m_rarity);
		} else {
			m_sp_rarity.enabled = false;
		}

		m_tx_name.text = param.m_name;
		// An enhance count of 0 or less shows nothing.
		m_tx_enhance_num.text = param.m_enhance_num <= 0 ? string.Empty : param.m_enhance_num.ToString();

		// The bullet text is blank when hidden, shows the count when it is 0 or more, shows "∞"
		// for -1, and is blank for any other negative such as -2.
		if (hide_bullet) {
			m_tx_num.text = string.Empty;
		}
		else if (param.m_bullet_num >= 0) {
			m_tx_num.text = param.m_bullet_num.ToString();
		}
		else if (param.m_bullet_num == -1) {
			m_tx_num.text = "∞";
		}
		else {
			m_tx_num.text = string.Empty;
		}

		m_is_enable = is_enable;
		m_action = action;
		enableButton(m_btn, m_is_enable);
	}

	public void OnClick()
	{
		if (m_action != null) {
			m_action.Invoke(m_description, m_is_enable);
		}
	}

	private void enableButton(UIButton btn, bool is_enable)
	{
		Color color = is_enable ? Color.white : Color.grey;
		btn.defaultColor = color;
		btn.hover = color;
		btn.pressed = color;
	}
}
