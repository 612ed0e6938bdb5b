/*
 * Owns the player's party as two parallel lists of four, where charas[i] and tanks[i] share slot
 * i: 0 is the leader, 1 mem1, 2 mem2 and 3 the helper, as the named accessors assume. Init builds
 * a new party from MLLocalCharaData, while InitAfterLoad instead reattaches the non-serialized
 * back references after a restore; both set bReady. The remaining methods work over the
 * characters: per-turn parameter updates, alive checks, live unit lists and JSON strings for
 * characters and tanks.
 */
using System;
using System.Collections.Generic;
using Battle2AI;
using static MLConstantEnum;
using static MLDebugPrimary;
using UnityEngine;

namespace Battle2
{
    [Serializable]
    public class PLYRDATA
    {
        public bool bReady { get; private set; }

        public List<CHARADATA>	charas;
        public List<TANKDATA>	tanks;
		
		public NR_parts_user_detail	user_detail {
			get {
				return Battle2DB.user_detail;
			}
		}
		public long	user_id {
			get {
				return Battle2DB.user_id;
			}
		}
		public long	user_team_id {
			get {
				return Battle2DB.user_team_id;
			}
		}
		public NR_parts_user_team user_team {
			get {
				return Battle2DB.user_team;
			}
		}
        public CHARADATA	leader	{ get { return charas[0]; } }
        public CHARADATA	mem1	{ get { return charas[1]; } }
        public CHARADATA	mem2	{ get { return charas[2]; } }
        public CHARADATA	helper	{ get { return charas[3]; } }

        public TANKDATA		leader_tank	{ get { return tanks[0]; } }
        public TANKDATA		mem1_tank	{ get { return tanks[1]; } }
        public TANKDATA		mem2_tank	{ get { return tanks[2]; } }
        public TANKDATA		helper_tank	{ get { return tanks[3]; } }


        /// <summary>
        /// Both lists start empty, so the slot accessors throw until Init or a load has filled
        /// them.
        /// </summary>
        public PLYRDATA()
        {
            this.bReady = false;
            this.charas = new List<CHARADATA>();
            this.tanks = new List<TANKDATA>();
        }

        public void Init()
        {
            // Each slot adds its character before its tank, because TANKDATA.Create reads tank_id
            // through pdata.charas[charaIndex]. Init appends, so it expects both lists to be
            // empty.
            var ii_charaIndex = 0;
            charas.Add(CHARADATA.Create(this, ii_charaIndex, ii_charaIndex, MEMBERTYPE.LEADER    , MLLocalCharaData.m_leader.user_character_id, MLLocalCharaData.m_leader.Get_user_tank_id_if_ride()));
            tanks.Add(TANKDATA.Create(this, ii_charaIndex, ii_charaIndex));
            ii_charaIndex = 1;
            charas.Add(CHARADATA.Create(this, ii_charaIndex, ii_charaIndex, MEMBERTYPE.MEMBER1   , MLLocalCharaData.m_mem1.user_character_id, MLLocalCharaData.m_mem1.Get_user_tank_id_if_ride()));
            tanks.Add(TANKDATA.Create(this, ii_charaIndex, ii_charaIndex));
            ii_charaIndex = 2;
            charas.Add(CHARADATA.Create(this, ii_charaIndex, ii_charaIndex, MEMBERTYPE.MEMBER2   , MLLocalCharaData.m_mem2.user_character_id, MLLocalCharaData.m_mem2.Get_user_tank_id_if_ride()));
            tanks.Add(TANKDATA.Create(this, ii_charaIndex, ii_charaIndex));
            ii_charaIndex = 3;
            charas.Add(CHARADATA.Create(this, ii_charaIndex, ii_charaIndex, MEMBERTYPE.HELPER   , MLLocalCharaData.m_helper.user_character_id, MLLocalCharaData.m_helper.Get_user_tank_id_if_ride()));
            tanks.Add(TANKDATA.Create(this, ii_charaIndex, ii_charaIndex));

            MLDebug.Action(() => Debug.Log(this.ToString()));

            this.bReady = true;
        }

        public void InitAfterLoad()
        {
            MLDebug.Action(() => Debug.Log(this.ToString()));

            // pdata is not serialized, so each character and tank gets its back reference here
            // before bReady is set.
            charas.ForEach( i =>  i.InitAfterLoad(this));
            tanks.ForEach( i =>  i.InitAfterLoad(this));
            this.bReady = true;
        }

        public void UpdateParameters() {
            charas.ForEach( i => i.UpdateParameters());
        }

        public ALIVEDEAD CheckAnyAlive()
        {
            // Returns ALIVE if at least one character is ALIVE; an empty list gives DEAD.
            var ii = this.charas.FindIndex(i => i.charaAlive == ALIVEDEAD.ALIVE);
            if (ii >= 0 )
            {
                return ALIVEDEAD.ALIVE;
            }
            return ALIVEDEAD.DEAD;
        }

		public List<BattleUnit> GetAllAliveUnits()
		{
			var units = new List<BattleUnit> (); 
			foreach(var c1 in this.charas){
				if( c1.charaAlive == ALIVEDEAD.ALIVE ){
					// unit is null when roundData lacks this index, so the returned list may hold
					// nulls.
					units.Add (c1.unit);
				}
			}
			return units;
        }

		public string GetCharaJSON2()
		{
            var ii_list = new System.Collections.Hashtable();
            // Keys are slot indices, so gaps remain: with mem1 DEAD the keys are 0, 2 and 3. Only
            // DEAD is skipped, and any other state is written.
            for( int n = 0; n < charas.Count; n++)
            {
                var chara = charas[n];
                if (chara.charaAlive == ALIVEDEAD.DEAD) continue; 
                ii_list[n] = chara.JSONHASH;
            }
            var ret = RaJsonUtil.encode(ii_list);
            MLDebug.Action(() => Debug.Log(ret));
            return ret;
        }

		public string GetTankJSON2()
        {
            var ii_list = new System.Collections.Hashtable();
            // Uses the same keying as GetCharaJSON2 but filters by tankAlive; each tank's JSONHASH
            // needs its character's unitParam to be set.
            for (int n = 0; n < tanks.Count; n++)
            {
                var tank = tanks[n];
                if (tank.tankAlive == ALIVEDEAD.DEAD) continue;
                ii_list[n] = tank.JSONHASH;
            }
            var ret = RaJsonUtil.encode(ii_list);
            MLDebug.Action(() => Debug.Log(ret));
            return ret;
        }
 
        public override string ToString()
        {
            var ret = string.Empty;
            // Only slots whose unitParam is set are listed, each as its order, a label and the
            // character's own ToString.
            if( leader.unitParam != null ) ret += string.Format("{0} Leader {1}", leader.order, leader.ToString()) +  Environment.NewLine;
            if( mem1.unitParam != null )   ret += string.Format("{0} mem1   {1}", mem1.order, mem1.ToString()) + Environment.NewLine;
            if( mem2.unitParam != null )   ret += string.Format("{0} mem2   {1}", mem2.order, mem2.ToString()) + Environment.NewLine;
            if (helper.unitParam != null)  ret += string.Format("{0} helper {1}", helper.order, helper.ToString()) + Environment.NewLine;
            return ret;
        }
    }
}
