/*
 * Answers party questions from the user data in Global.param.user: which team a character leads or
 * belongs to, which team a tank is assigned to, and whether a tank can be driven. It also filters
 * and sorts AssembleParamBase lists, builds those lists from avatar or tank model dictionaries,
 * finds the character lent as a helper and loads the main team's members and tanks. One lazily
 * created instance is shared, and each string overload parses the id as a long, returning 0 or
 * false when it cannot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// パーティー情報支援クラス.
/// </summary>
/// 説明：パーティー関連情報を取得、操作するクラス
public class PartyDataUtil : AssembleyUtil
{

	#region definition
	/// <summary>
	/// アバリスト並び替え基準.
	/// </summary>
	public enum SortType_Avatar 
	{
		作成順 = 0,
		レベル = 1,
		HP,
		攻撃力,
		防御力,
		命中,
		行動,
		回避,
		白兵,
		運転,
		感知,
		幸運,
		LP,
	}
	
	/// <summary>
	/// 昇順降順.
	/// </summary>
	public enum SortType_UpBot
	{
		昇順 = 0,
		降順 = 1,
	}
	
	/// <summary>
	/// タンクリスト並び替え基準.
	/// </summary>
	public enum SortType_Tank 
	{
		入手順 = 0,
		強化段階 = 1,
		SP,
		攻撃力,
		防御力,
		命中,
		行動,
		回避,
		/// <summary>
		/// LP is set to 12 so it carries the same number as SortType_Avatar.LP, and 攻撃力 to 回避 share
		/// 3 to 7 with it; SortDataItems matches codes against SortType_Avatar values only.
		/// </summary>
		LP = 12,
	}
	
	/// <summary>
	/// パーティーメンバー識別マーカー.
	/// </summary>
	public enum MemberLabels
	{
		none = 0,
		leaderMark =1,
		subMenberMark = 2,
		pGetOnMark = 3,
	}
	
	/// <summary>
	/// アバター選択フィルター識別ID
	/// </summary>
	public enum AutoFilter
	{
		/// <summary>
		/// The non-zero values are the character_class codes FilerDataItems keeps; GetParamList
		/// treats classes of 210 and up as animals.
		/// </summary>
		ALL = 0,
		ハンターのみ = 110,
		メカニックのみ = 120,
		ソルジャーのみ = 130,
		トレーダーのみ = 140,
		アニマルのみ = 210,
	}

	#endregion

	private static PartyDataUtil instace;
	
	GameObject partyDataAvatarItemResource;
	
	GameObject partyDataTankItemResource;

	private List<NR_parts_user_team> partyList;

	private PartyDataUtil()
	{
	}

	public static PartyDataUtil Instance
	{
		get
		{
			// Created on first access and kept for the rest of the run.
			if(instace == null)
			{
				instace = new PartyDataUtil();
			}
			return instace;
		}
	}

	public GameObject AvatarItemResource
	{
		get
		{
			// A failed load leaves the field null, so the next access tries Resources.Load again.
			if(null == partyDataAvatarItemResource)
			{
				
				partyDataAvatarItemResource = Resources.Load<GameObject>("Data/NGUI/Prefabs/03_formation/" +  "LO-00-charaStatePanel00");
			}
			return partyDataAvatarItemResource;
		}
	}
	
	public GameObject TankItemResource
	{
		get
		{
			if(null == partyDataTankItemResource)
			{
				partyDataTankItemResource = Resources.Load<GameObject>("Data/NGUI/Prefabs/03_formation/" + "LO-00-tankStatePanel00");
			}
			return partyDataTankItemResource;
		}
	}

	/// <summary>
	/// 引数のcharacterが参加しているパーティーチームのnoを返す
	/// </summary>
	/// 引数：character（パーティーチームを調べるcharacter）
	/// 返却値：int（チーム番号、0の場合は非メンバー）
	public int IsLeaderOrMember(string id)
	{
		long cID = 0;
		if(long.TryParse(id, out cID))
		{
			return IsLeaderOrMember(cID);
		}
		return 0;
	}

	public int IsLeaderOrMember(long id)
	{
		// Leadership is checked first, so a character listed as leader of one team and member of
		// another reports the leader's team.
		int no = IsLeader(id);
		if( 0 < no)
		{
			return no;
		}
		return IsMember(id);
	}

	public int IsLeader(string id)
	{
		long cID = 0;
		if(long.TryParse(id, out cID))
		{
			return IsLeader(cID);
		}
		return 0;
	}
	
	public int IsLeader(long id)
	{
		int no = 0;
		// The list is rebuilt from user_team_list on every call, so it reflects the current teams;
		// the first match in the dictionary's enumeration order wins and 0 means no match.
		partyList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
		int leng = partyList.Count;
		for(int i = 0; i < leng; i ++)
		{
			if(id.Equals(partyList[i].leader_user_character_id))
			{
				no = partyList[i].no;
				break;
			}
		}
		return no;
	}

	public int IsMember(string id)
	{
		long cID = 0;
		if(long.TryParse(id, out cID))
		{
			return IsMember(cID);
		}
		return 0;
	}

	public int IsMember(long id)
	{
		int no = 0;
		partyList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
		int leng = partyList.Count;
		for(int i = 0; i < leng; i ++)
		{
			// Only member1 and member2 are compared; leaders are handled by IsLeader.
			if(id.Equals(partyList[i].member1_user_character_id) || id.Equals(partyList[i].member2_user_character_id))
			{
				no = partyList[i].no;
				break;
			}
		}
		return no;
	}

	public int IsRide(string id)
	{
		long tID = 0;
		if(long.TryParse(id, out tID))
		{
			return IsRide(tID);
		}
		return 0;
	}
	
	public int IsRide(long id)
	{
		int no = 0;
		partyList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
		int leng = partyList.Count;
		for(int i = 0; i < leng; i ++)
		{
			// All four tank slots count, including the helper's, so a tank lent to a team also
			// reports that team's number.
			if(id.Equals(partyList[i].leader_user_tank_id) ||
			   id.Equals(partyList[i].member1_user_tank_id) ||
			   id.Equals(partyList[i].member2_user_tank_id) ||
			   id.Equals(partyList[i].helper_user_tank_id))
			{
				no = partyList[i].no;
				break;
			}
		}
		return no;
	}

	public bool IsOperable(string id)
	{
		long tID = 0;
		if(long.TryParse(id, out tID))
		{
			return IsOperable(tID);
		}
		return false;
	}

	/// <summary>
	/// 所定のuser_tank_idのタンクが運転できるか
	/// </summary>
	/// <returns><c>true</c>, if operable was ised, <c>false</c> otherwise.</returns>
	public bool IsOperable(long id)
	{
		
		NR_parts_user_tank tData = Global.param.user.GetUserTankData(id, false);
		if (null != tData && 0 != tData.user_wheel_id)
		{
			return true;
		}
		return false;
	}
	
	public List<AssembleParamBase> FilerDataItems(List<AssembleParamBase> inData, int filterCode = -1)
	{
		int value = 0;
		// Code 0 returns the input list itself, not a copy; the known AutoFilter codes pick the
		// class to keep, and any other code, including the default -1, leaves value at 0 so only
		// avatars whose character_class is 0 pass.
		switch(filterCode)
		{
		case 0:
			return inData;

		case (int)AutoFilter.ハンターのみ: 
			value = 110;
			break;
			
		case (int)AutoFilter.メカニックのみ:
			value = 120;
			break;
			
		case (int)AutoFilter.ソルジャーのみ:
			value = 130;
			break;
			
		case (int)AutoFilter.トレーダーのみ:
			value = 140;
			break;

		case (int)AutoFilter.アニマルのみ:
			value = 210;
			break;
		}
		List<AssembleParamBase> retList = new List<AssembleParamBase>();
		int leng = inData.Count;
		for(int i = 0; i < leng; i ++)
		{
			// Entries that are not AssembleAvatarParam are dropped whenever a filter applies.
			if(inData[i] is AssembleAvatarParam)
			{
				AssembleAvatarParam ap = (AssembleAvatarParam)inData[i];
				if(value.Equals(ap.userDataCache.character_class))
				{
					retList.Add(inData[i]);
				}
			}
		}
		return retList;
	}
	
	#region delegates
	
	private delegate int sortMethod(PartyDataItem dataA, PartyDataItem dataB);
	
	#endregion
	

	private sortMethod sortType;

	/// <summary>
	/// 無指定ストリングス
	/// </summary>
	public string NO_MEMBER_ID = string.Empty;
	
	public void SortDataItems(ref List<AssembleParamBase> inData ,int sortCode = 0, int upOrBot = 0)
	{
		#region sort type
		// Each comparer subtracts the two stats, giving ascending order; levels 5, 2 and 9 become
		// 2, 5, 9. A code outside these cases leaves the order as it was.
		switch(sortCode)
		{
		case (int)SortType_Avatar.HP:
			inData.Sort((a, b) => a.hp_max - b.hp_max);
			break;
			
		case (int)SortType_Avatar.LP:
			inData.Sort((a, b) => a.lp - b.lp);
			break;
		case (int)SortType_Avatar.レベル:
			inData.Sort((a, b) => a.level - b.level);
			break;
		case (int)SortType_Avatar.運転:
			inData.Sort((a,b) =>a.operation - b.operation);
			break;
		case (int)SortType_Avatar.回避:
			inData.Sort((a, b) => a.avoidance - b.avoidance);
			break;
		case (int)SortType_Avatar.感知:
			inData.Sort((a, b) => a.perception - b.perception);
			break;
		case (int)SortType_Avatar.幸運:
			inData.Sort((a, b) => a.lucky - b.lucky);
			break;
		case (int)SortType_Avatar.攻撃力:
			inData.Sort((a, b) => a.offense - b.offense);
			break;
		case (int)SortType_Avatar.行動:
			inData.Sort((a, b) => a.speed - b.speed);
			break;
		case (int)SortType_Avatar.作成順:
			inData.Sort(idSort_Avatar);
			break;
		case (int)SortType_Avatar.白兵:
			inData.Sort((a, b) => a.combat - b.combat);
			break;
		case (int)SortType_Avatar.防御力:
			inData.Sort((a, b) => a.defense - b.defense);
			break;
		case (int)SortType_Avatar.命中:
			inData.Sort((a, b) => a.hit - b.hit);
			break;
		default:
			break;
		}
		#endregion
		#region updown
		
		switch(upOrBot)
		{
		case (int)SortType_UpBot.降順:
			// Descending order is made by reversing the ascending result, so 2, 5, 9 becomes 9, 5,
			// 2; List.Sort is not stable, so equal entries may come out in any order either way.
			inData.Reverse();
			break;
		}
		
		#endregion
	}
	

	/// <summary>
	/// ID順ソートメソッド
	/// </summary>
	/// <returns>比較結果.</returns>
	/// <param name="dataA">ソート比較A外部データコンテナ.</param>
	/// <param name="dataB">ソート比較B外部データコンテナ.</param>
	private int idSort_Avatar(AssembleParamBase dataA, AssembleParamBase dataB)
	{
        int ret = 0;
        // If either id does not parse as an int the pair counts as equal; ids 12 and 7 give 5, so
        // 7 sorts first.
        if (!int.TryParse(dataA.id, out ret))
            return 0;
        int ret2 = 0;
        if (!int.TryParse(dataB.id, out ret2))
            return 0;
        return ret - ret2;
	}

	/// <summary>
	/// AvatarModelDataのラップ親クラスを取得
	/// </summary>
	/// <param name="datas">Datas.</param>
	/// <param name="humanOnly">If set to <c>true</c> human only.</param>
	public List<AssembleParamBase>GetParamList(Dictionary<string,AvatarModelData> datas, bool humanOnly = false)
	{
		List<AssembleParamBase> retParams = new List<AssembleParamBase>();
		List<string> keys = new List<string>(datas.Keys);
		int leng = keys.Count;
		for(int i = 0; i < leng; i ++)
		{
			long temp_id = 0;
			// Keys that are not numeric or have no character data are skipped, and so are helper
			// characters, whose helper_user_id is non-zero.
			if(long.TryParse(keys[i], out temp_id))
			{
				NR_parts_user_character chData = Global.param.user.GetUserCharacterData(temp_id);
				if(null == chData)
				{
					continue;
				}
				//ヘルパーのとき
				if(!chData.helper_user_id.Equals(0L))
				{
					continue;
				}
				//動物モードでないのにアニマルなら
				if(humanOnly && chData.character_class >= 210)
				{
					continue;
				}
				AssembleParamBase tmp = datas[keys[i]].avatarParam;
				retParams.Add(tmp);
			}
		}
		return retParams;
	}

	/// <summary>
	/// Same filtering as the avatar GetParamList, but helper characters are kept.
	/// </summary>
	public List<AssembleParamBase>GetParamList_Onhelper(Dictionary<string,AvatarModelData> datas, bool humanOnly = false)
	{
		List<AssembleParamBase> retParams = new List<AssembleParamBase>();
		List<string> keys = new List<string>(datas.Keys);
		int leng = keys.Count;
		for(int i = 0; i < leng; i ++)
		{
			long temp_id = 0;
			if(long.TryParse(keys[i], out temp_id))
			{
				NR_parts_user_character chData = Global.param.user.GetUserCharacterData(temp_id);
				if(null == chData)
				{
					continue;
				}
				//動物モードでないのにアニマルなら
				if(humanOnly && chData.character_class >= 210)
				{
					continue;
				}
				AssembleParamBase tmp = datas[keys[i]].avatarParam;
				retParams.Add(tmp);
			}
		}
		return retParams;
	}
	
	/// <summary>
	/// TankModelDataのラップ親クラスを取得
	/// </summary>
	/// <param name="datas">タンクデータ.</param>
	/// <param name="operableCheck">運転できるかチェック.</param>
	public List<AssembleParamBase>GetParamList(Dictionary<string,TankModelData> datas, bool operableCheck = false)
	{
		List<AssembleParamBase> retParams = new List<AssembleParamBase>();
		List<string> keys = new List<string>(datas.Keys);
		int leng = keys.Count;
		for(int i = 0; i < leng; i ++)
		{
			// Keys are parsed only when operableCheck is set; then a key that is not a number
			// fails IsOperable and is skipped.
			if(operableCheck && !IsOperable(keys[i]))
			{
				continue;
			}
			AssembleParamBase tmp = datas[keys[i]].tankParam;
			retParams.Add(tmp);
		}
		return retParams;
	}

	/// <summary>
	/// Holds the user_character_id of the last helper found by GetHelperData, so a repeat call can
	/// skip the scan.
	/// </summary>
	private long helperIDChath = 0;

	public NR_parts_user_character GetHelperData()
	{
		NR_parts_user_character retData = null;
		long hid = Global.param.user.user_detail.helper_user_id;
		if(hid == 0)
		{
			return retData;
		}
		if(helperIDChath != 0)
		{
			retData = Global.param.user.GetUserCharacterData(helperIDChath);
			if(retData != null )
			{
				// The cached character is used only if it still belongs to the current
				// helper_user_id; otherwise the full list is scanned and the cache updated.
				if (hid.Equals(retData.helper_user_id))
				{
					return retData;
				}
			}
		}

		var charaDatas = new List<NR_parts_user_character>(Global.param.user.user_character_list.Values);
		int leng = charaDatas.Count;
		for(int i = 0; i < leng; i ++)
		{
			if(hid.Equals(charaDatas[i].helper_user_id))
			{
				retData = charaDatas[i];
				helperIDChath = retData.user_character_id;
				break;
			}
		}
		// When no character matches, null is returned and the cache keeps its previous id.
		return retData;
	}

	public NR_parts_user_team GetTeamOfNo(int no)
	{
		NR_parts_user_team retData = null;
		partyList = new List<NR_parts_user_team>(Global.param.user.user_team_list.Values);
		int leng = partyList.Count;
		for(int i = 0; i < leng; i ++)
		{
			// Returns the first team with this number, or null when none has it.
			if(no.Equals(partyList[i].no))
			{
				retData = partyList[i];
				break;
			}
		}
		return retData;
	}

	public void LoadMyTeamData(bool modelTakeover = true)
	{
		//選択の場合、自分だけ
		NR_parts_user_team userTData = Global.param.user.GetUserMainTeam();
		//ユーザーチームをパーティーチームに変換
		TeamingData tData = new TeamingData();
		// The main team is converted to TeamingData so its member and tank ids can be read as
		// dictionaries; every id is then loaded through the avatar and tank utilities with the
		// same modelTakeover flag.
		tData.Init_UseData(userTData);
		List<long> ids = new List<long>(tData.teamMembers.Values);
		foreach(long id in ids)
		{
			AvatarDataUtil.Instance.LoadUserData(id.ToString(), modelTakeover);
		}
		ids = new List<long>(tData.teamTanks.Values);
		foreach(long id in ids)
		{
			//所持タンク外なので無判定でダウンロード
			TankDataUtil.Instance.LoadUserData(id.ToString(), modelTakeover);
		}
	}
	
	#region PartyDataItemList member
	
	public void DestroyParyUtil()
	{
		// Only the cached team list is dropped; the lookups above rebuild it on their next call,
		// and the loaded prefabs and helper cache stay.
		partyList = null;
	}
	#endregion
}
