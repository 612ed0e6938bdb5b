/*
 * Confirms learning or levelling up one character skill for skill points, then shows the result in
 * the same modal. Args looks up the character's points and the master detail for the next level
 * and shows the cost. It fills the level-up view for a skill above level 0 and the learn view
 * otherwise. OK sends the request with that cost; the callback stores the returned character and
 * skill lists, takes the updated skill as the result and switches to the finish view with a
 * message.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UiSkillLevelUpModal : UIModalPassingData<NR_parts_user_character_skill>
{
	//モーダル
	public UIModal myModal;
	public UILabel userPtLabel;
	public UILabel needPtLabel;

	public UILabel skillUpTextLabel;
	public UILabel skillName;
	public UISprite skillIcon;
	public GameObject maxLevelMark;
	public UILabel skillLevelLabel;
	public GameObject addLevelMark;

	public UILabel skillNumLabel;
	public UILabel addNumLabel;

	public UILabel finishLabel;

	public GameObject confirmMode;
	public GameObject finishMode;

	private NR_parts_user_character_skill selectData;
	private NR_parts_user_character_param selectParam;
	/// <summary>
	/// The next level's skill point cost, sent unchanged with the request.
	/// </summary>
	private int needPt;

	//リクエスト
	private UIModalGeneralPurpose generalModal;
	private System.Action exectAction;

	private NReq_organizechar_acquire_character_skill reqSkill;

	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UiSkillLevelUpModal Args( NR_parts_user_character_skill value )
	{
		if(null == generalModal)
		{
			generalModal = PartyDataUtil.Instance.GetGeneralModalInstance;
		}

		// The confirm view is restored on every Args, since a finished request leaves the finish
		// view active.
		ViewChange(true);

		selectData = value;
		selectParam = Global.param.user.GetUserCharacterParamData(value.user_character_id);
		userPtLabel.text = selectParam.skill_point.ToString();

		var skillData = Global.param.master.GetMstSkillData(selectData.skill_id);
		// The next level is skill_level + 1, so a level 0 skill looks up level 1; the name and the
		// cost come from that row.
		var nextLevelData = Global.param.master.GetMstSkillDetailDataByLevel(selectData.skill_id, selectData.skill_level +1);

		skillName.text = nextLevelData.name;
		if(skillData != null)
		{
			skillIcon.spriteName = MLIcon.GetSkillIcon(skillData.category);
		}
		

		needPt = nextLevelData.skill_point;
		needPtLabel.text = needPt.ToString();

		if(0 < value.skill_level)
		{
			//レベルアップ
			LevelUpView(nextLevelData);
		}
		else
		{
			//習得
			LearnView(nextLevelData);
		}
		
		return this;
	}

	private void ViewChange(bool isConfirm)
	{
		confirmMode.SetActive(isConfirm);
		finishMode.SetActive(!isConfirm);
	}

	private void LevelUpView(NR_parts_mst_skill_detail nextLevelData)
	{
		// If no row exists two levels up, the next level is the last one: the level text is hidden
		// and the max mark shown.
		var nextNextLevelData = Global.param.master.GetMstSkillDetailDataByLevel(selectData.skill_id, nextLevelData.level +1);

		//レベル
		if(nextNextLevelData == null)
		{
			skillLevelLabel.text = string.Empty;
			addLevelMark.SetActive(false);
			maxLevelMark.SetActive(true);
		}
		else
		{
			// The label shows the current level, not the next one.
			skillLevelLabel.text = "Lv"+ selectData.skill_level.ToString();
			addLevelMark.SetActive(true);
			maxLevelMark.SetActive(false);
		}

		var beforeDetailData = Global.param.master.GetMstSkillDetailDataByLevel(selectData.skill_id, selectData.skill_level);

		//必殺技表示とパッシブとリーダーは除外
		var nextSkilldata = Global.param.master.GetMstSkillData(nextLevelData.skill_id);
		if(nextSkilldata != null)
		{
			switch(nextSkilldata.kind)
			{
				// Only kind 2 shows a use count, written as max/max from the current level's
				// use_max, for example 3/3.
				case 2 : //必殺技
					var num = beforeDetailData.use_max;
					var numStr = num.ToString();
					skillNumLabel.text = numStr + "/" + numStr;
					break;
				default:
					skillNumLabel.text = string.Empty;
					break;
			}
		}
		else
		{
			skillNumLabel.text = string.Empty;
		}

		//攻撃力増減
		var addPower = string.Empty;
		// The difference in use_max between the next and the current level is shown with a plus
		// sign only when positive; zero or a negative value shows nothing.
		var value = nextLevelData.use_max - beforeDetailData.use_max;
		if(0 < value)
		{
			addPower = "+" + value.ToString();
		}
		
		addNumLabel.text = addPower;

		//習得
		//強化しますか余った
		string textKey = TextGet.GetText(StringTableKeys.KEY.skill_lvup_modal_body);
		skillUpTextLabel.text = string.Format(textKey, nextLevelData.skill_point.ToString());
	}

	private void LearnView(NR_parts_mst_skill_detail nextLevelData)
	{
		//習得
		//強化しますか余った
		string textKey = TextGet.GetText(StringTableKeys.KEY.skill_learning_modal_body);
		skillUpTextLabel.text = string.Format(textKey, nextLevelData.skill_point.ToString());
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override NR_parts_user_character_skill Return()
	{
		return selectData;
	}

	/// <summary>
	/// キャンセルが押された
	/// </summary>
	public void OnClickCancel()
	{
		//モーダルを閉じる
		myModal.Close();
	}

	/// <summary>
	/// 強化ボタンを押した
	/// </summary>
	public void OnClickOk()
	{
		if(reqSkill == null)
		{
			reqSkill = new NReq_organizechar_acquire_character_skill();
		}

		InteractionBlocker.Start ();
		MLLoading.Show(false);
		reqSkill.start (selectData.user_character_id,
		                selectData.skill_id,
		                needPt,
		                (NReq_organizechar_acquire_character_skill.ResponseData e) =>
			{
				// The single returned character is wrapped in an array to fit the list setter.
				NR_parts_user_character_param[] param = new NR_parts_user_character_param[1];
				param[0] = e.user_character_param;
				Global.param.user.SetUserCharacterParamList( param, true );
				Global.param.user.SetUserCharacterSkillList(e.user_character_skill, true);

				//適当なスキルデータがほしい
				int num, i;
				// The result becomes the returned skill whose user_character_skill_id matches; if
				// none matches, the old data stays.
				for( num = e.user_character_skill.Length, i = 0; i < num; ++i )
				{
					if(selectData.user_character_skill_id.Equals(e.user_character_skill[i].user_character_skill_id))
					{
						selectData = e.user_character_skill[i];
					}
				}

				string textKey = string.Empty;
				// A level above 1 after the request means a level-up; level 1 means the skill was
				// just learned, and the message then uses the master name.
				if(1 < selectData.skill_level)
				{
					textKey = TextGet.GetText(StringTableKeys.KEY.skill_lvup_modal_done);
					textKey = string.Format(textKey, selectData.skill_level.ToString());
				}
				else //習得
				{
					var data = Global.param.master.GetMstSkillDetailDataByLevel(selectData.skill_id, selectData.skill_level);
					if(data != null)
					{
						textKey = TextGet.GetText(StringTableKeys.KEY.skill_learning_done);
						textKey = string.Format(textKey, data.name);
					}
				}

				// The finish view appears and input is unblocked only after the stores and the
				// text are set.
				ViewChange(false);
				finishLabel.text = textKey;
				MLLoading.Hide(false);
				InteractionBlocker.End ();
			});
	}
}
