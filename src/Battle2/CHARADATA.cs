/*
 * Holds one party slot's character for a battle: indices into the owning PLYRDATA, character and
 * tank ids, alive state and the per-battle UnitAIParam. Create sets it up from ids, BATTLE_BEGIN
 * fills unitParam from local character data, and UpdateParameters marks it DEAD once hp drops to
 * zero or below. Most other properties are live lookups, through Battle2DB by character_id or
 * through Battle2Info.roundData by unitIndex. pdata, gobj and _control are not serialized, so
 * after a load InitAfterLoad must reattach pdata before tankData works.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle2AI;
using static MLConstantEnum;

namespace Battle2
{
    [Serializable]
    public class CHARADATA
    {
		[NonSerialized]
		public PLYRDATA			pdata;
        public int				unitIndex;
        public Guid				guid;			    // ユニークID
		public MEMBERTYPE		memberType;		// リーダー、メンバーhelper

        public int				charaIndex;       //* プレーヤーデータ内でのキャラデータインデックス
		public int				tankIndex;			//* プレーヤーデータ内での戦車データインデックス
		
		public List<int>		chara_attakWeapons;

        public long				character_id;
		public long				tank_id;

		//～～ 戦闘分析用 データ ～～
        public UnitAIParam		unitParam;      //* 戦闘UNITの船ごと改変パラメータ
        public ALIVEDEAD		charaAlive;			//* キャラ生死
		public bool				bGetInTank;			//* 戦車に乗ってる

		public RESULTTYPE   	result;

        [NonSerialized]
        public UnityEngine.GameObject	gobj;
        [NonSerialized]
        private Battle2ControlChara 	_control;

        /// <summary>
        /// Looked up on every read; null when roundData or its units list is missing or when
        /// unitIndex is past the end.
        /// </summary>
        public Battle2AI.BattleUnit unit
        {
            get
            {
                if( Battle2Info.roundData == null || Battle2Info.roundData.units == null || unitIndex >= Battle2Info.roundData.units.Count )
                    return null;

                return Battle2Info.roundData.units[unitIndex];
            }
        }
		public UNITMOTIONTYPE motionType {
            get
            {
                return unit.motionType;
            }
            set
            {
                unit.motionType = value;
            }
        }


		/// <summary>
		/// Null when pdata or its tanks list is missing; PLYRDATA.Init sets tankIndex equal to
		/// charaIndex.
		/// </summary>
		public TANKDATA tankData{
			get{
				return pdata == null || pdata.tanks == null ? null : pdata.tanks[this.tankIndex];
			}
		}

		public static CHARADATA Create(PLYRDATA idata, int icharaindex,  int itankindex, MEMBERTYPE mmbrtype, long icharacter_id, long itank_id)
        {
			var p = new CHARADATA();
			p.charaIndex		= icharaindex;
			p.tankIndex			= itankindex;
        	p.pdata				= idata;
            p.memberType		= mmbrtype;
            p.character_id		= icharacter_id;
            p.tank_id			= itank_id;
            // A character id of 0 gives the enum's value 0, and any other id gives value 1.
            p.charaAlive		= (ALIVEDEAD)(p.character_id == 0 ? 0 : 1);

			// 武器ＩＤリスト
			p.chara_attakWeapons	= new List<int>();

            // ユニークID
            p.guid = System.Guid.NewGuid();

			return p;
        }

		public void BATTLE_BEGIN() 
		{
			// Only ALIVE characters get parameters; the others keep their current unitParam.
			if (this.charaAlive != ALIVEDEAD.ALIVE) {
				return;
			}
			
			// The id is read through unit, so roundData must already hold this unit.
			MLLocalCharaData.CHARADATA c1 = MLLocalCharaData.Get (this.unit.m_charaData.character_id);
			var hp_max = c1.hp_max_cur;
			
			// A fresh UnitAIParam replaces any earlier one; sp and sp_max are set only for a
			// character riding a tank, and otherwise they stay as the constructor leaves them.
			this.unitParam				= new UnitAIParam ();
			this.unitParam.hp			= c1.hp;
			this.unitParam.hp_max		= hp_max;
			if( c1.GetRideTank() )
			{
				this.unitParam.sp		= c1.sp;
				this.unitParam.sp_max	= c1.sp_msx_cur;
            }
		}

		public void InitAfterLoad( PLYRDATA ipdata )
		{
			this.pdata			= ipdata;
		}

		public void UpdateParameters()
		{
			if(this.charaAlive == ALIVEDEAD.DEAD)
				return;

			// A null unitParam, before BATTLE_BEGIN, leaves the state as it is; ALIVE with hp 0 or
			// -5 becomes DEAD, and nothing here turns DEAD back.
			if(this.charaAlive == ALIVEDEAD.ALIVE && this.unitParam != null  && this.unitParam.hp <= 0)
				this.charaAlive = ALIVEDEAD.DEAD;
            
			if( this.tankData != null )
				this.tankData.UpdateParameters();
		}

		public System.Collections.Hashtable JSONHASH
        {
            get
            {
                var ii_list = new System.Collections.Hashtable();
                ii_list["user_character_id"] = this.character_id;
                ii_list["result"] = (int)(this.result);
                // state goes out as the string "1" for ALIVE and "0" otherwise, while result goes
                // out as its int value.
                ii_list["state"] = (this.charaAlive == ALIVEDEAD.ALIVE ) ? "1" : "0";
                return ii_list;
            }
        }
        #region properties
        public List<NR_parts_user_character_weapon> user_chacter_weaponList { get { return Battle2DB.Get_user_character_weapon_list(this.character_id); } }
        public NR_parts_user_character_param user_character_param { get { return Battle2DB.Get_user_character_param(this.character_id); } }
        public NR_parts_user_character user_character { get { return Battle2DB.Get_user_character(this.character_id); } }

        public AVATAR_BODY_TYPE? bodyType { get { return Battle2DB.GetBodyType(character_id); } }
        public string name { get { return Battle2DB.GetCharacterName(character_id); } }

        /// <summary>
        /// A null lookup result makes .Value throw InvalidOperationException.
        /// </summary>
        public CHARACTER_CLASS character_class { get { return Battle2DB.GetCharacterClass(character_id).Value; } }

        public bool is_animal { get { return this.character_class == CHARACTER_CLASS.CLASS_ANIMAL; } }

        public MetalCharacterParam metalCharaParam { get { return Global.param.main_team.GetCharacterParam(this.character_id); } }
        public MetalTankParam      metalTankParam  { get { return Global.param.main_team.GetTankParam(this.character_id);      } }
        #endregion

        #region CONTROLLER
        public int order
        {
            get
            {
                return Battle2Info.roundData.GetOrder(this);
            }
        }
        public Battle2ControlChara control
        {
            get
            {
                // Fetched from gobj on first use and then cached; it stays null while gobj is
                // unset.
                if (this._control == null && this.gobj != null)
                    this._control = this.gobj.GetComponent<Battle2ControlChara>();
                return this._control;
            }
        }
        #endregion

        #region TO_STRING
        public override string ToString()
        {
            // Empty until BATTLE_BEGIN sets unitParam; a null or empty name shows as "?", and
            // control must be non-null for the animation lookup.
            if (this.unitParam == null) return string.Empty;
            var toName = new Func<string, string>((i) => { return (!string.IsNullOrEmpty(i)) ? i : "?"; });
            var ret = toName(this.name) + "[" + this.charaAlive.ToString() + "] " + this.unitParam.ToString() 
                    + ",anim=" + AnimationUtil.GetNowPlaying(this.control.gameObject)
                    + ",mt="+ this.motionType.ToString();
            return ret;
        }

        #endregion
    }
}
