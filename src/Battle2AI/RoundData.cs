/*
 * Holds the per-battle round state: the encounter id, the round counter, the win/lose result and a
 * list of BattleUnit built from the player characters and then the enemy monsters. Init builds a
 * new round from the current battle info, and InitAfterLoad prepares a deserialized instance
 * instead. The turn order is not stored here but is read from AIFightQuery on each access. The
 * lookup methods map a character or monster record to its unit index, and then to its position in
 * that turn order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle2;

namespace Battle2AI
{
	[Serializable]
	public class RoundData
	{
		public string encount_id;
		public int round;
		public ROUNDCONTROLSTATE roundstate;
		/// <summary>
		/// Not serialized, so after a load it is filled from Battle2Restore in InitAfterLoad.
		/// </summary>
		[NonSerialized]
		public ROUNDCONTROLSTATE resumeState = ROUNDCONTROLSTATE.NONE;
		public bool request_supriseAttack;
		public bool suprise_PlayerOrEnemy;
		public bool playerRunAway;
		public WINLOSE winlosing;
		public List<BattleUnit> units;
		public int latestActionPlayerUnitIndex;
		public int latestDeadPlayerUnitIndex;
		public List<int> _order = new List<int>();
		public int prev = -1;

		public RoundData()
		{
			bReady = false;
			units = new List<BattleUnit>();
		}
		public bool bReady { get; private set; }

		/// <summary>
		/// Init sets round to -1, so this stays false until the round counter reaches 0.
		/// </summary>
		public bool is_supriseAttack { get { return round == 0; } }
		public BATTLETYPE battleType { get { return Battle2Info.enemyData.battleType; } }
		/// <summary>
		/// Fetched fresh from AIFightQuery on every read; any assignment throws at runtime.
		/// </summary>
		public List<int>  order
		{
			get
			{
				return Battle2.AIFightQuery.GetOrder();
			}
			set
			{
				throw new System.Exception();
			}
		}

		public void Init()
		{
			encount_id = Battle2DB.encount_id;
			round = -1;
			prev = -1;

			// Players are added before enemies and each unit gets the current count as its index,
			// so 3 characters and 2 monsters give indices 0–2 for players and 3–4 for monsters.
			Battle2Info.plyrData.charas.ForEach(i =>
			{
				units.Add(new BattleUnit(this, units.Count, true, i.charaIndex));
			});
			Battle2Info.enemyData.monsters.ForEach(i =>
			{
				units.Add(new BattleUnit(this, units.Count, false, i.monstersIndex));
			});

			// Writes each unit's list position back into its character or monster record.
			for (int iii = 0; iii < units.Count; ++iii)
			{
				BattleUnit unitD = units[iii];
				if (unitD.bPlayerOrEnemy)
				{
					unitD.m_charaData.unitIndex = iii;
				}
				else
				{
					unitD.m_monsterData.unitIndex = iii;
				}
            }

			latestActionPlayerUnitIndex = -1;
			latestDeadPlayerUnitIndex = -1;

			bReady = true;
		}

		public void InitAfterLoad()
		{
			resumeState = Battle2Restore.m_loadedState;
			// Init is not run on this path, so each unit's back-reference is pointed at this
			// instance here.
			units.ForEach(i => i.data = this);
			bReady = true;
		}

		public BattleUnit GetCurUnit()
		{
			return AIFightQuery.GetCurUnit();
		}

		public int GetIndexInUnits(CHARADATA cd)
		{
			if(cd == null || units == null)
			{
				return -1;
			}

			// Matches by reference and returns -1 for null input or no match.
			BattleUnit ret = units.Find(i => i.m_charaData == cd);
			if(ret != null) return ret.index;
			return -1;
		}
		public int GetIndexInUnits(MONSTERDATA md)
		{
			if(md == null || units == null)
			{
				return -1;
			}

			var ret = units.Find(i => i.m_monsterData == md);
            if (ret != null) return ret.index;
            return -1;
        }
		public int GetOrder(CHARADATA cd)
		{
			var idx = GetIndexInUnits(cd);
			// Returns the position of the unit in the current turn order, or -1 when the unit is
			// not in the order.
			return order.FindIndex(i => i == idx);
        }
		public int GetOrder(MONSTERDATA md)
		{
            var idx = GetIndexInUnits(md);
			return order.FindIndex(i => i == idx);
		}

		public BattleUnit GetLeader()
		{
			return
				units.Find(i => i.m_charaData != null && i.m_charaData.memberType == MEMBERTYPE.LEADER);
		}

		/// <summary>
		/// 現在順番の人がプレイヤーで、１番目だったら現在の人を返し、以外Nullを返す
		/// </summary>
		public BattleUnit GetPlayerUnitIfFirstInOrder()
		{
			if(order == null)
			{
				return null;
			}

			if(order.Count < 1)
			{
				return null;
			}

			// order[0] is a unit index, resolved to its unit through Battle2Util.
			BattleUnit unitData = Battle2Util.GetUnitData(order[0]);
			if (unitData != null && unitData.bPlayerOrEnemy)
			{
				return unitData;
			}

			return null;
		}
		public BattleUnit GetAliveWinner()
		{
			// Takes the first living character, then returns the unit whose character has the same
			// member type.
			CHARADATA ch = Battle2Info.plyrData.charas.Find(i => i.charaAlive == Battle2.ALIVEDEAD.ALIVE);
			if (ch == null)
			{
				return null;
			}
			return units.Find(i => i.m_charaData != null && i.m_charaData.memberType == ch.memberType);
		}
	}
}
