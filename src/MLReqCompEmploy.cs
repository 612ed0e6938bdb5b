/*
 * Hires one user as a helper character, blocking input and showing the loading indicator until the
 * whole flow ends. Request resets both flags and starts _requestComrade, which the base Update
 * polls. On success the returned character, skills, team, gear and detail go into the global user
 * data, the cached avatar is dropped, the photo is fetched, and the needed voice packs are loaded.
 * Only after that does the callback run and the blockers clear.
 */
using UnityEngine;
using UniLinq;
using System;
using System.Collections.Generic;

public class MLReqCompEmploy : MLReqCompBase
{
	private Texture2D m_Thumbnail;

	private UIModalManager m_ModalManager;
	private Action<MLReqCompEmploy> m_CallBack;
	
	private long m_UserId;
	
	private NReq_salon_employ_helper m_ReqEmployHelper;
	
	private NReq_salon_employ_helper.ResponseData m_ResEmployHelper;
	private readonly string CTX_EMPLOY_TIME_LIMIT = "解雇中なので、雇用することができません。";

	void Awake()
	{
		if(null == m_ModalManager)
		{
			// The scene object named "Modal Manager" is looked up only when no manager was
			// assigned, and the error-301 alert depends on it.
			m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
		}
	}
	
	public void Request(long i_UserId, Texture2D i_Thumbnail, Action<MLReqCompEmploy> i_CallBack = null)
	{
		// Both completion paths below end what is started here, with EndForNested and Hide.
		InteractionBlocker.StartForNested();
		MLLoading.Show();
		m_Thumbnail = i_Thumbnail;
		m_bIsDone = false;
		m_bError = false;
		m_UserId = i_UserId;
		m_CallBack = i_CallBack;
		m_StateMachine.Goto(_requestComrade);
	}
	
	private void _requestComrade (bool i_bFirst)
	{
		if(i_bFirst)
		{
			m_ReqEmployHelper = new NReq_salon_employ_helper();
			m_ReqEmployHelper.start(m_UserId, null);
		}
		else if (m_ReqEmployHelper.isDone())
		{
			m_ResEmployHelper = m_ReqEmployHelper.getResponseData();
			// Error 301 is checked before the generic check so that it gets its own alert; the
			// callback still runs, and the component is marked done with m_bError set.
			if(301 == m_ResEmployHelper.header.error_code)
			{
				m_bError = true;
				m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_EMPLOY_TIME_LIMIT, null);

                if (null != m_CallBack)
                {
                    m_CallBack(this);
                    m_CallBack = null;
                }
                InteractionBlocker.EndForNested();
                MLLoading.Hide();
                m_bIsDone = true;
			}
			else if(!ErrorCheck.ResponceErrorCheck(m_ResEmployHelper.header))
			{
				VoiceUtility.PlayEmployCompVoice();
				if(null != m_ResEmployHelper.user_detail
				   && null != Global.param.user)
				{
					Global.param.user.SetUserDetail(m_ResEmployHelper.user_detail);
				}

				////////// スキルの状態を反映 //////////
				if(null != m_ResEmployHelper.user_character_skill)
				{
					Global.param.user.SetUserCharacterSkillList(m_ResEmployHelper.user_character_skill, false);
				}

				////////// 編成反映 //////////
				if(null != m_ResEmployHelper.user_team)
				{
					Global.param.user.SetUserTeamListOverwrite(m_ResEmployHelper.user_team, true);
				}

				// Stores the returned character under its user_character_id, then replaces the
				// character's parameters, weapons and armor.
				Global.param.user.user_character_list[m_ResEmployHelper.user_character.user_character_id] = m_ResEmployHelper.user_character;
				Global.param.user.SetUserCharacterParam(m_ResEmployHelper.user_character_param);
				Global.param.user.SetUserCharacterWeaponList(m_ResEmployHelper.user_character_weapon, true);
				Global.param.user.SetUserCharacterArmorList(m_ResEmployHelper.user_character_armor, true);
				Global.commParam.PhotoSaveId = m_ResEmployHelper.user_character.user_character_id.ToString();
				Global.commParam.PhotoSaveTexture = m_Thumbnail;

				// キャッシュ消しておく
				AvatarAssemblerAPI.AvatarsDatas.DeleteData(m_ResEmployHelper.user_character.user_character_id.ToString());

				// データを取得しておく(必ず最後の方に配置しておく)
				AvatarDataUtil.Instance.GetPhoto(m_ResEmployHelper.user_character.user_character_id.ToString(),() => {

					// Builds the set of distinct voice pack ids for the fourteen voice ids. For
					// example, ids that map to packs A, A and B give [A, B], and ids with no
					// master entry are skipped.
					var voicePackNames = new List<string>();
					var voiceIdList = new List<string>(){
						m_ResEmployHelper.user_character.attack_hand_voice_id_1,
						m_ResEmployHelper.user_character.attack_hand_voice_id_2,
						m_ResEmployHelper.user_character.attack_rice_voice_id_1,
						m_ResEmployHelper.user_character.attack_rice_voice_id_2,
						m_ResEmployHelper.user_character.attack_shoot_voice_id_1,
						m_ResEmployHelper.user_character.attack_shoot_voice_id_2,
						m_ResEmployHelper.user_character.damage_voice_id_1,
						m_ResEmployHelper.user_character.damage_voice_id_2,
						m_ResEmployHelper.user_character.lose_voice_id_1,
						m_ResEmployHelper.user_character.lose_voice_id_2,
						m_ResEmployHelper.user_character.skill_voice_id_1,
						m_ResEmployHelper.user_character.skill_voice_id_2,
						m_ResEmployHelper.user_character.win_voice_id_1,
						m_ResEmployHelper.user_character.win_voice_id_2
					};
					foreach(var nextVoiceId in voiceIdList)
					{
						var mstVoice = Global.param.master.GetMstVoiceData(nextVoiceId);
						if(null != mstVoice
						   && ! voicePackNames.Contains(mstVoice.voice_pack_id))
						{
							voicePackNames.Add(mstVoice.voice_pack_id);
						}
					}
					// Completion is signalled only here, once the photo and voice packs have
					// loaded; the callback is cleared after use so that a later completion does
					// not call it again.
					AudioManager.AddVoices(voicePackNames, () =>
                    {
                        if (null != m_CallBack)
                        {
                            m_CallBack(this);
                            m_CallBack = null;
                        }
                        MLLocalCharaData.Reset();
                        m_bIsDone = true;
                        InteractionBlocker.EndForNested();
                        MLLoading.Hide();
					});
				});

			}
			// The state goes back to _wait at once, even on success, so polling stops while the
			// photo and voice loading go on through their callbacks. Watch m_bIsDone or the
			// callback, not the state.
			m_StateMachine.Goto(_wait);
		}
	}
	
	public void SavePhoto()
	{
		// Needs a finished successful request, because it reads m_ResEmployHelper.user_character;
		// without a thumbnail it does nothing.
		if(null != m_Thumbnail)
		{
			AvatarDataUtil.Instance.LoadUserData(m_ResEmployHelper.user_character);
			AvatarDataUtil.Instance.SavePhoto(m_ResEmployHelper.user_character.user_character_id.ToString(), m_Thumbnail);
		}
	}
}
