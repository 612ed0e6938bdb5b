/*
 * The tank half of a party slot, paired with a CHARADATA by charaIndex. Apart from its own alive
 * state, weapon list and scene object, nearly everything (unit, unitParam, ids, params,
 * bGetInTank) is forwarded to that character through pdata. pdata must therefore be set, by Create
 * or InitAfterLoad, before any of those is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle2AI;

namespace Battle2
{
    [Serializable]
    public class TANKDATA
    {
		[NonSerialized]
		public PLYRDATA			pdata;
        public int              tankIndex;
		public int				charaIndex;         //* プレーヤーデータ内でのキャラデータインデックス

		public ALIVEDEAD		tankAlive;			//* キャラ生死
		public List<int>		tank_attakWeapons;

        [NonSerialized]
		public UnityEngine.GameObject	gobj;
        [NonSerialized]
        private Battle2ControlTank _control;

        public Battle2AI.BattleUnit unit { get { return charaData.unit; } }
        
		/// <summary>
		/// Null when the user has no tank data for tank_id.
		/// </summary>
		public string 	name {
			get {
				var d1 = Global.param.user.GetUserTankData( this.tank_id, false );
				return d1 == null ? null : d1.name;
			}
		}

		public CHARADATA charaData{
			get{
				return	this.pdata.charas[this.charaIndex];
			}
		}

        public UnitAIParam	unitParam{ get{ return charaData.unitParam; } }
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

        public long character_id { get { return this.charaData.character_id; } }
        public long tank_id { get { return this.charaData.tank_id; } }

        public MetalCharacterParam metalCharaParam { get { return this.charaData.metalCharaParam; } }
        public MetalTankParam      metalTankParam  { get { return this.charaData.metalTankParam;  } }

		public bool bGetInTank {
			get{ return this.charaData.bGetInTank; }
			set{ this.charaData.bGetInTank = value; }
		}

		/// <summary>
		/// Reads one static value, so every tank reports the same model.
		/// </summary>
		public string model{
			get{
				return TankWeapon.m_curMdel;
			}
		}
        public Battle2ControlTank control
        {
            get
            {
                if (this._control == null && this.gobj != null)
                    this._control = this.gobj.GetComponent<Battle2ControlTank>();
                return this._control;
            }
        }

		public static TANKDATA Create(PLYRDATA idata, int icharaindex, int itankindex)
        {
			var p = new TANKDATA();
			p.pdata			= idata;
			p.charaIndex	= icharaindex;
    		p.tankIndex		= itankindex;
			// tank_id comes through charaData, so the character must already sit at
			// pdata.charas[charaIndex]. An id of 0 gives the enum's value 0, and any other id
			// gives 1.
			p.tankAlive		= (ALIVEDEAD)(p.tank_id == 0 ? 0 : 1);
		    p.tank_attakWeapons	= new List<int>();

			return p;
        }

		public void InitAfterLoad(PLYRDATA ipdata)
		{
			this.pdata		= ipdata;
		}

		public void UpdateParameters()
		{
		}

		public System.Collections.Hashtable JSONHASH{
			get{
				var ii_list = new System.Collections.Hashtable();
				ii_list["user_tank_id"] = this.tank_id;
				// Needs unitParam from BATTLE_BEGIN; state is the int 0 when sp is exactly 0 and 1
				// otherwise.
				ii_list["state"] = (this.unitParam.sp == 0)? 0 : 1;
				return ii_list;
			}
		}
    }
}
