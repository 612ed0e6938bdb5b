/*
 * Holds one team's lineup: slot 0 is the leader, 1 and 2 are members, and 3 is the helper, with a
 * parallel map of tank IDs for each slot. An Init variant loads it from a stored team, from the
 * local character data, or as an empty team. The CheckMambers and CheckTanks lookups report where
 * an ID sits, and UpdateDB and ChangeName send the lineup or name to the server and store the
 * returned team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 編成データクラス.
/// </summary>
public class TeamingData
{
	/// <summary>
	/// Both callbacks are cleared after they run, so each assignment fires at most once.
	/// </summary>
	public System.Action				endCollback			= null;						// 終了時のコールバック.
	public System.Action				endErrorCallback	= null;						// エラー時のコールバック.

	public long							id					= 0;						// チームid.
	public int							no					= 0;						// チーム番号.

	/// <summary>
	/// A value of 0 marks an empty slot; UpdateDB treats a 0 leader as nothing to save.
	/// </summary>
	public Dictionary<int,long>			teamMembers			= new Dictionary<int,long>();// メンバー( 0:リーダー, 1:前衛, 2:後衛, 3:ヘルプ)

	public Dictionary<int,long>			teamTanks			= new Dictionary<int,long>();// メンバーの戦車( 0:リーダー, 1:前衛, 2:後衛, 3:ヘルプ)
	public bool							helperFlg			= false;					// ヘルプ有効.

	public string						thumbnail			= string.Empty;				// サムネイル設定.

	public PartyDataItem				selectItem			= null;

	public string						name				= string.Empty;
	public AssembleyUtil.ViewType viewCode				= AssembleyUtil.ViewType.NONE;

	public TeamingData()
	{
		
	}

	/// <summary>
	/// 編成データの初期化.
	/// </summary>
	/// <param name="no">番号.</param>
	public void Init(int no)
	{
		// Falls back to an empty lineup when no stored team has this number.
		PartyDataUtil partyDataUtil			= PartyDataUtil.Instance;
		NR_parts_user_team team				= partyDataUtil.GetTeamOfNo(no);

		if(team == null)
		{
			Init_Empty(no);
		}
		else
		{
			Init_UseData(team);
		}
	}

	/// <summary>
	/// 空きの編成設定.
	/// </summary>
	public void Init_Empty(int inNo)
	{
		id						= 0;
		no						= inNo;
		// For example, inNo 2 gives the name 第2チーム.
		name					= "第" + inNo.ToString() + "チーム";

		// Fills all four slots with 0 in both maps; helperFlg is not changed here.
		for(int i=0; 4>i; i++)
		{
			teamMembers[i]		= 0;
			teamTanks[i]		= 0;
		}
		thumbnail				= string.Empty;

	}

	/// <summary>
	/// チームデータを使ったData情報を設定.
	/// </summary>
	/// <param name="team">Team.</param>
	public void Init_UseData(NR_parts_user_team team)
	{
		// チームから編成情報を取得.
		id					= team.user_team_id;
		no					= team.no;
		name				= team.name;
		teamMembers[0]		= team.leader_user_character_id;
		teamTanks[0]		= team.leader_user_tank_id;
		teamMembers[1]		= team.member1_user_character_id;
		teamTanks[1]		= team.member1_user_tank_id;
		teamMembers[2]		= team.member2_user_character_id;
		teamTanks[2]		= team.member2_user_tank_id;
		// The helper character comes from PartyDataUtil rather than from the team record, while
		// the helper tank still comes from the team.
		NR_parts_user_character helper = PartyDataUtil.Instance.GetHelperData();
		if (helper != null)
		{
			teamMembers[3]	= helper.user_character_id;
		}
		else
		{
			teamMembers[3]	= 0;
		}
		teamTanks[3]		= team.helper_user_tank_id;

		// Any nonzero helper_flag counts as enabled.
		helperFlg			= !team.helper_flag.Equals( 0 );
	}

	/// <summary>
	/// MLLocalCharaDataから設定.
	/// </summary>
	public void Init_MLLocalCharaData()
	{
		NR_parts_user_team myTeam		= Global.param.user.GetUserMainTeam();

		id					= myTeam.user_team_id;
		no					= myTeam.no;
		name				= myTeam.name;

		teamMembers[0]		= MLLocalCharaData.m_leader.user_character_id;
		teamTanks[0]		= MLLocalCharaData.m_leader.user_tank_id;
		teamMembers[1]		= MLLocalCharaData.m_mem1.user_character_id;
		teamTanks[1]		= MLLocalCharaData.m_mem1.user_tank_id;
		teamMembers[2]		= MLLocalCharaData.m_mem2.user_character_id;
		teamTanks[2]		= MLLocalCharaData.m_mem2.user_tank_id;
		// The helper slot is filled only when the main team's helper_flag is positive; otherwise
		// both helper entries are set to 0.
		if( 0 < myTeam.helper_flag )
		{
			teamMembers[3]	= MLLocalCharaData.m_helper.user_character_id;
			teamTanks[3]	= MLLocalCharaData.m_helper.user_tank_id;
			helperFlg		= true;
		}
		else
		{
			teamMembers[3]	= 0;
			teamTanks[3]	= 0;
			helperFlg		= false;
		}
	}

	/// <summary>
	/// 編成員かの検索はstringで.
	/// </summary>
	/// <returns>The mambers.</returns>
	/// <param name="id">Identifier.</param>
	public int CheckMambers(string id)
	{
		int num					= -1;
		if(!string.IsNullOrEmpty(id))
		{
			// If parsing fails, TryParse leaves num at 0, so the search looks for 0, the value
			// used for empty slots.
			int.TryParse(id, out num);
			return CheckMambers((long)num);
		}
		return num;
	}

	/// <summary>
	/// 編成員かの検索.
	/// </summary>
	/// <returns>The mambers.</returns>
	/// <param name="id">Identifier.</param>
	public int CheckMambers(long id)
	{
		// The returned index is the position in the Values enumeration, and -1 means no match.
		List<long> memberIds	= new List<long>(teamMembers.Values);
		int count				= memberIds.Count;
		for(int i=0; i<count; i++)
		{
			if(memberIds[i].Equals(id))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// 編成したTANKかどうかの検索.
	/// </summary>
	/// <returns>The tanks.</returns>
	/// <param name="id">Identifier.</param>
	public int CheckTanks(string id)
	{
		int num					= -1;
		if(!string.IsNullOrEmpty(id))
		{
			int.TryParse(id, out num);
			return CheckTanks((long)num);
		}
		return num;
	}

	/// <summary>
	/// 編成したTANKかどうかの検索.
	/// </summary>
	/// <returns>The tanks.</returns>
	/// <param name="id">Identifier.</param>
	public int CheckTanks(long id)
	{
		List<long> memberIds	= new List<long>(teamTanks.Values);
		int count				= memberIds.Count;
		for(int i=0; i<count; i++)
		{
			if(memberIds[i].Equals(id))
			{
				return i;
			}
		}
		return -1;
	}

	
	/// <summary>
	/// Databaseの更新.
	/// </summary>
	public void UpdateDB( bool mainteam = false ) //リーダーのアイコンを変えるかどうか
	{
		// With no leader, no request is sent and endCollback fires at once.
		if(teamMembers[0].Equals(0L))
		{
			// コールバック.
			if(endCollback != null)
			{
				endCollback();
				endCollback = null;
			}
			return;
		}

		int helpInt				= 0;
		if(helperFlg)
		{
			helpInt				= 1;
		}


		//メインチームでサムネイル未設定ならリーダーの写真を使う
		if (mainteam == true && string.IsNullOrEmpty(thumbnail))
		{
			var model = AvatarAssemblerAPI.GetAvatarData(teamMembers[0]);
			if (model != null && model.modelData != null && !string.IsNullOrEmpty(model.modelData.photoBytes))
			{
				thumbnail = model.modelData.photoBytes;
			}
		}
		else
		{
			thumbnail = string.Empty;
		}
		
		NReq_organizeteam_set_team req	= new NReq_organizeteam_set_team();
		// The helper's character ID is not sent; only the enabled flag as 0 or 1 and the helper
		// tank are sent.
		req.start(no, teamMembers[0], teamTanks[0], teamMembers[1], teamTanks[1], teamMembers[2], teamTanks[2], helpInt, teamTanks[3], thumbnail, (NReq_organizeteam_set_team.ResponseData data)=>{

			// The single returned team is wrapped in a one-element array, because SetUserTeamList
			// takes an array.
			NR_parts_user_team[] teams	= new NR_parts_user_team[1];
			teams[0]					= data.user_team;

			Global.param.user.SetUserTeamList(teams,true);

			// コールバック.
			if(endCollback != null)
			{
				endCollback();
				endCollback = null;
			}
		} );
	}

	/// <summary>
	/// チーム名の変更.
	/// </summary>
	public void ChangeName()
	{
		NReq_organizeteam_set_team_name req	= new NReq_organizeteam_set_team_name();

		// The request uses id, so the team must have been loaded from stored data with a nonzero
		// id.
		req.start(id, name, (NReq_organizeteam_set_team_name.ResponseData data)=>{
			// 名前に問題がないなら設定.
			if(data.header.error_code != 40)
			{
				NR_parts_user_team[] teams	= new NR_parts_user_team[1];
				teams[0]					= data.user_team;
				
				Global.param.user.SetUserTeamList(teams,true);
				
				// コールバック.
				if(endCollback != null)
				{
					endCollback();
					endCollback = null;
				}
			}
			// エラー時のコールバック.
			else if(endErrorCallback != null)
			{
				endErrorCallback();
				endErrorCallback = null;
			}
		});
	}
}
