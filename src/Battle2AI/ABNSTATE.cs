/*
 * Holds a unit's status ailments in three independent slots: one continuous, one temporary and one
 * for gas. Each slot stores at most one STATUS_ABNORMAL value. The boolean properties read and
 * write a single ailment by comparing with or assigning to its slot, and Set routes an enum value
 * to the matching property, so every write follows the same slot rule. Clear, IsEqual and ToString
 * work on the three slots directly, and because this is a struct of enum fields, a copy made by
 * assignment is independent of the original.
 */
namespace Battle2AI
{
    /// <summary>
    /// 状態異常クラス
    /// </summary>
    [System.Serializable]
    public struct ABNSTATE
    {
        /// <summary>
        /// Each slot is NONE or one ailment, so two ailments in the same slot cannot be held at
        /// once. Setting Sleep true while Freeze is held replaces Freeze.
        /// </summary>
        public MLConstantEnum.STATUS_ABNORMAL StatusContinuous, StatusTemporary, StatusGas;
        /// <summary>
        /// Setting any of these properties to false writes NONE whatever the slot holds. For
        /// example, if StatusContinuous is ACID, Poison = false still clears it to NONE, and the
        /// same holds for every property below.
        /// </summary>
        public bool Poison
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.POISON == StatusContinuous; }
            set { StatusContinuous = value ? MLConstantEnum.STATUS_ABNORMAL.POISON : MLConstantEnum.STATUS_ABNORMAL.NONE;}
        }
        public bool Acid
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.ACID == StatusContinuous; }
            set { StatusContinuous = value ? MLConstantEnum.STATUS_ABNORMAL.ACID : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Paralysis
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.PARALYSIS == StatusContinuous; }
            set { StatusContinuous = value ? MLConstantEnum.STATUS_ABNORMAL.PARALYSIS : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        /// <summary>
        /// Sleep through Exclude share StatusTemporary, and CONFUSE is exposed under the name
        /// Panic.
        /// </summary>
        public bool Sleep
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.SLEEP == StatusTemporary; }
            set { StatusTemporary = value ? MLConstantEnum.STATUS_ABNORMAL.SLEEP : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Panic
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.CONFUSE == StatusTemporary; }
            set { StatusTemporary = value ? MLConstantEnum.STATUS_ABNORMAL.CONFUSE : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Flame
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.FLAME == StatusTemporary; }
            set { StatusTemporary = value ? MLConstantEnum.STATUS_ABNORMAL.FLAME : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Freeze
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.FREEZE == StatusTemporary; }
            set { StatusTemporary = value ? MLConstantEnum.STATUS_ABNORMAL.FREEZE : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Exclude
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.EXCLUDE == StatusTemporary; }
            set { StatusTemporary = value ? MLConstantEnum.STATUS_ABNORMAL.EXCLUDE : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        /// <summary>
        /// All Gas_ properties share StatusGas, and GAS_CONFUSE is exposed as Gas_panic.
        /// </summary>
        public bool Gas_dead
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD == StatusGas; }
            set { StatusGas = value ? MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Gas_sleep
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP == StatusGas; }
            set { StatusGas = value ? MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Gas_paralysis
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS == StatusGas; }
            set { StatusGas = value ? MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Gas_poison
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.GAS_POISON == StatusGas; }
            set { StatusGas = value ? MLConstantEnum.STATUS_ABNORMAL.GAS_POISON : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        public bool Gas_panic
        {
            get { return MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE == StatusGas; }
            set { StatusGas = value ? MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE : MLConstantEnum.STATUS_ABNORMAL.NONE; }
        }
        /// <summary>
        /// Resets all three slots to NONE with one chained assignment.
        /// </summary>
        public void Clear()
        {
            this.StatusContinuous =this.StatusTemporary =this.StatusGas = MLConstantEnum.STATUS_ABNORMAL.NONE;
        }
		/// <summary>
		/// Returns true only when all three slots match. The argument is passed by value, so
		/// neither side is changed.
		/// </summary>
		public bool IsEqual(ABNSTATE  t)
		{
			return t.StatusContinuous == this.StatusContinuous && t.StatusTemporary == this.StatusTemporary && t.StatusGas == this.StatusGas;
		}
        /// <summary>
        /// 状態異常をまとめて設定する
        /// </summary>
        /// <param name="s">任意の設定したい状態異常</param>
        /// <param name="b">ON OFF</param>
        public void Set(MLConstantEnum.STATUS_ABNORMAL s, bool b)
        {
            // Routes s to the property that owns its slot, so b = false clears that whole slot
            // under the rule above. NONE and any value not listed leave the struct unchanged. For
            // example, Set(GAS_SLEEP, true) stores GAS_SLEEP in StatusGas and leaves the other two
            // slots as they were.
            switch (s)
            {
                case MLConstantEnum.STATUS_ABNORMAL.NONE: break;
                case MLConstantEnum.STATUS_ABNORMAL.POISON: Poison = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.ACID: Acid = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS: Paralysis = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.SLEEP: Sleep = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.CONFUSE: Panic = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.FLAME: Flame = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.FREEZE: Freeze = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.EXCLUDE: Exclude = b; break;

                case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD: Gas_dead = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP: Gas_sleep = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS: Gas_paralysis = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON: Gas_poison = b; break;
                case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE: Gas_panic = b; break;
                default: break;
            }
        }
        // デバッグ用
        public override string ToString()
        {
            // Adds one tag per slot that is not NONE, in continuous, temporary, gas order, so
            // POISON plus GAS_SLEEP gives "C:POISON G:GAS_SLEEP " with a trailing space. An
            // all-NONE state gives an empty string.
            string s = string.Empty;
            if (StatusContinuous != MLConstantEnum.STATUS_ABNORMAL.NONE) s += "C:" + StatusContinuous.ToString() + " ";
            if (StatusTemporary != MLConstantEnum.STATUS_ABNORMAL.NONE) s += "T:" + StatusTemporary.ToString() + " ";
            if (StatusGas != MLConstantEnum.STATUS_ABNORMAL.NONE) s += "G:" + StatusGas.ToString() + " ";
            return s;
        }
    }

}
