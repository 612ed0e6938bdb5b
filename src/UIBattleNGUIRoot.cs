using System.Collections.Generic;
using UniLinq;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class UIBattleNGUIRoot : MonoBehaviour 
{
	public UIModalManager m_manager;
	public UIBattleTargetManager m_target_manager;
	[Header("Prefab modal")]
	public BattleModalOption m_mo_option;
	public BattleModalSound m_mo_sound;
	public BattleModalHelp m_mo_help;
	public BattleModalContinue m_mo_continue;
	public BattleModalContinueWarning m_mo_continue_warning;
	public BattleModalContinueCheck m_mo_continue_check;
	public BattleModalItem m_mo_chara_item;
	public BattleModalTankItem m_mo_tank_item;
	public BattleModalResultItem m_mo_result_item;
	public BattleModalTargetSelect m_mo_target_player;
	public BattleModalWeapon m_mo_weapon;

	[Header("Prefab swf")]
	public BattleUIPosterSwf m_swf_poster;
	public BattleUIResultStatus m_swf_result_status;

	[Space(5)]
	public bool m_is_debug = false;

	private bool m_debug_btn = false;

	void OnGUI()
	{
		if (!this.m_is_debug)
		{
			return;
		}
		if (CT_ToolSetup.IsUsing())
		{
			return;
		}

		float x = Screen.width * 0.04f;
		float y = Screen.height * 0.03f;
		float dp_x = x;
		float dp_y = y;
		float space = Screen.width * 0.015f;
		float h = (Screen.height - dp_y*2f - space*2f) / 15;
		float w = (Screen.width - x*2f - space*2f) / 3;
		if (!this.m_debug_btn)
		{
			dp_x = x + w + space;
			dp_y += space;
			if (GUI.Button(new Rect(dp_x, dp_y, w, h), "btn_ngui"))
			{
				this.m_debug_btn = true;
			}
			return;
		}

		dp_x = x + w + space;
		dp_y += space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "btn_hide"))
		{
			this.m_debug_btn = false;
		}

		dp_x = x;
		dp_y += h + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "option"))
		{
			this.m_manager
					.Open<BattleModalOption>(this.m_mo_option)
					.Callback((int result) => {
						
					})
					;
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "sound"))
		{
			this.m_manager
					.Open<BattleModalSound>(this.m_mo_sound)
					;
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "conti"))
		{
			int use_num = 100;
			this.m_manager
					.Open<BattleModalContinue>(this.m_mo_continue)
					.Args(50, BattleModalContinue.DIFFICULTY.NORMAL, use_num)
					.Callback((bool result) => {
						if (result)
						{
							if (Global.param.user.user_param.mt_all >= use_num)
							{
								this.m_manager
										.Open<BattleModalContinueCheck>(this.m_mo_continue_check)
										.Args(use_num)
										.Callback((bool result2) => {
											if (result2)
											{
											}
										})
										;
							}
							else
							{
								this.m_manager
										.Open<BattleModalContinueWarning>(this.m_mo_continue_warning)
										.Args()
										.Callback((bool result2) => {
											if (result2)
											{
											}
										})
										;
							}
						}
					})
					;
		}

		dp_x = x;
		dp_y += h + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "conti_warning"))
		{
			this.m_manager
					.Open<BattleModalContinueWarning>(this.m_mo_continue_warning)
					.Args()
					.Callback((bool result) => {
						if (result)
						{
						}
					})
					;
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "conti_check"))
		{
			this.m_manager
					.Open<BattleModalContinueCheck>(this.m_mo_continue_check)
					.Args(50)
					.Callback((bool result) => {
						if (result)
						{
						}
					})
					;
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "スキル"))
		{
			List<MetalActiveSkillParam> skill_params = new List<MetalActiveSkillParam>();
			if (Global.param.user.user_character_skill_list != null)
			{
				Global.param.user.user_character_skill_list.Do((rec) => {
					NR_parts_user_character_skill skill = rec.Value;
					var active_skill = new MetalActiveSkillParam();
					active_skill.Init(skill.user_character_skill_id);
					skill_params.Add(active_skill);
				});
			}
			this.m_manager
					.Open<BattleModalItem>(this.m_mo_chara_item)
					.Args(skill_params)
					.Callback((BattleItemList.PassingData result) => {
						if (result.m_metal_skill_param != null)
						{
						}
					})
					;
		}

		dp_x = x;
		dp_y += h + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "target_player"))
		{
			BattleToolParam metal_tool = null;

			var t_tool = Global.param.user.user_tool_list.First();
			metal_tool = new BattleToolParam(t_tool.Value, 1);

			MetalActiveSkillParam active_skill = null;
			if (Global.param.user.user_character_skill_list != null)
			{
				Global.param.user.user_character_skill_list.Do((rec) => {
					NR_parts_user_character_skill skill = rec.Value;
					active_skill = new MetalActiveSkillParam();
					active_skill.Init(skill.user_character_skill_id);
					active_skill.use_num = 1;
				});
			}
			
		}

		dp_x = x;
		dp_y += h + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "target_enemy"))
		{
			BattleToolParam tool = null;
			var n_tool = Global.param.user.user_tool_list.First().Value;
			tool = n_tool == null ? null : new BattleToolParam(n_tool, n_tool.num);

			var n_shell = Global.param.user.user_tank_shell_list.First().Value;
			BattleTankShellParam shell = n_shell == null ? null : new BattleTankShellParam(new MetalTankShellParam(n_shell.tank_shell_id, n_shell.num-1));

			MetalActiveSkillParam active_skill = null;
			if (Global.param.user.user_character_skill_list != null)
			{
				Global.param.user.user_character_skill_list.Do((rec) => {
					NR_parts_user_character_skill skill = rec.Value;
					active_skill = new MetalActiveSkillParam();
					active_skill.Init(skill.user_character_skill_id);
					active_skill.use_num = 1;
				});
			}
			var b_skill = active_skill == null ? null : new BattleSkillParam(active_skill);

			this.m_target_manager
					.Open(b_skill, () => {

					})
					;
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "target_enemy_close"))
		{
			this.m_target_manager
					.Close();
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "result"))
		{
			int add_exp = MathUtil.RandomRange(1, 100);

			var result_status = NGUITools.AddChild<BattleUIResultStatus>(gameObject, m_swf_result_status);
			result_status.Play(null, add_exp, 50, () => {
				var titles = new Dictionary<string, int> {
					{ "HA_00000_02", 1 },
					{ "HO_00000", 1 },
					{ "AW_00000", 1 },
					{ "HW_00000", 1 },
					{ "HI_00000", 2 },
					{ "TI_00000", 3 },
					{ "TF_00002", 1 },
					{ "TS_00000", 1 },
					{ "TT_00000", 1 },
					{ "TA_00000", 1 },
					{ "TO_00000", 1 },
					{ "TC_00000", 1 },
					{ "TE_00000", 1 },
					{ "TW_00000", 1 },
				};

				List<NR_parts_drop_item> items = new List<NR_parts_drop_item>();

				for (int i = 0; i < 10; i++) {

					var drop_item = new NR_parts_drop_item();

					drop_item.initialize(new Dictionary<object, object>() {
						{ "rarity", 1 },
						{ "item_id", "HI_0000" + i },
						{ "item_num", MathUtil.RandomRange(2, 3) },
					});

					items.Add(drop_item);
				}

				List<NR_parts_item> materials = new List<NR_parts_item>();
				for (int i = 0; i < 3; i++)
				{
					var material_item = new NR_parts_item();

					material_item.initialize(new Dictionary<object, object>() {
						{ "item_id", "HI_0000" + i },
						{ "item_num", MathUtil.RandomRange(1, 2) },
					});

					materials.Add(material_item);
				}

				int using_times = MathUtil.RandomRange(1, 10000);
				int ui_destroy_total = MathUtil.RandomRange(1, 100);
				var result_item = this.m_manager
				                       .Open<BattleModalResultItem>(this.m_mo_result_item)
				                       .Args(items.ToArray(), materials.ToArray(), using_times, add_exp, ui_destroy_total);

				result_status.closeStartCallback = () => {
					result_item.modal.Close();
				};
				result_status.closeEndCallback = () => {

				};
			});
		}

		dp_x = x;
		dp_y += h + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "wanted_poster"))
		{
			if (Global.param.master.mst_wanted_list == null)
			{
				return;
			}
			var wanted_list_array = Global.param.master.mst_wanted_list.ToArray();
			int index = MathUtil.RandomRange(0, wanted_list_array.Length - 1);
			var wanted = wanted_list_array[index].Value;
			BattleUIPosterSwf poster = NGUITools.AddChild<BattleUIPosterSwf>(gameObject, m_swf_poster);
			poster.Play(wanted, () => {

			});
		}

		dp_x += w + space;
		if (GUI.Button(new Rect(dp_x, dp_y, w, h), "help"))
		{
			this.m_manager
			    .Open<BattleModalHelp>(this.m_mo_help)
			    .Args("?");
		}
	}
}
