/*
 * Keeps one battle unit's numbers: lp, HP and SP with their maxima, a tank lp, and separate
 * ailment states for the unit and its tank. Each meter is stored as a float and exposed twice: as
 * a double property, and as an int property that truncates. Fractional costs therefore accumulate
 * while callers of the int view see whole numbers. Clone copies the backing fields into a new
 * instance.
 */
using static MLConstantEnum;
namespace Battle2AI
{
    /// <summary>
    /// バトルユニットのパラメータクラス
    /// </summary>
    [System.Serializable]
    public class UnitAIParam
    {
        /// <summary>
        /// メーター
        /// </summary>
		public int lp;
        private float __hp;
        public int hp
        {
            // Truncates toward zero through get_int, so a stored 12.9 reads as 12 while the
            // fraction stays in __hp. Values stored through _hp are narrowed to float.
            get { return get_int(_hp); }
            set { _hp = value; }
        }
        public double _hp
        {
            get { return __hp; }
            set { __hp = (float)value; }
        }
        private float __hp_max;
        public int hp_max
        {
            get { return get_int(_hp_max); }
            set { _hp_max = value; }
        }
        public double _hp_max
        {
            get { return __hp_max; }
            set { __hp_max = (float)value; }
        }
        private float __sp;
        public int sp
        {
            get { return get_int(_sp); }
            set { _sp = value; }
        }
        public double _sp
        {
            get { return __sp; }
            set { __sp = (float)value; }
        }
        private float __sp_max;
        public int sp_max
        {
            get { return get_int(_sp_max); }
            set { _sp_max = value; }
        }
        public double _sp_max
        {
            get { return __sp_max; }
            set { __sp_max = (float)value; }
        }
        /// <summary>
        /// Holds lp_tank in masked form. Read and write it only through lp_tank or lp_tank_value.
        /// </summary>
        public int lp_tank_masked;
        public int lp_tank_value
        {
			// Complement and XOR undo each other. With K as the constant, storing 5 keeps K ^ ~5,
			// and reading computes ~(K ^ K ^ ~5) = 5.
			get { return ~(2010426513 ^ lp_tank_masked); }
			set { lp_tank_masked = 2010426513 ^ ~value; }
        }
        public int lp_tank
        {
			get { return lp_tank_value; }
			set { lp_tank_value = value; }
        }

        /// <summary>
        /// 状態異常
        /// </summary>
		public ABNSTATE abn, abn_tank;

		int get_int(double x){return (int)x;}

        public int hp_percent
        {
            // Divides the truncated ints in float math and then truncates again, so hp 45 of 60
            // gives 75.
            get { return (int)(hp * 100f / hp_max); }
        }
        public int sp_percent
        {
            get { return (int)(sp * 100f / sp_max); }
        }
        public override string ToString()
        {
            string r = "lp=" + lp + " hp=" + hp + "/" + hp_max + " " + abn.ToString() + ";";
            // Tank details are added only when sp_max is positive.
            if (sp_max > 0)
                r += "\ntanklp=" + lp_tank + " sp=" + sp + "/" + sp_max + (abn_tank).ToString() + ";";
            return r;
        }
        /// <summary>
        /// コピーをつくる
        /// </summary>
        /// <returns>The clone.</returns>
        public UnitAIParam Clone()
        {
            // Copies the private floats directly, which avoids rounding through the int
            // properties. abn and abn_tank are structs, so the copy gets its own ailment state.
            UnitAIParam r = new UnitAIParam();
            r.__hp = __hp;
			r.__hp_max = __hp_max;
            r.lp = lp;
			r.__sp = __sp;
            r.__sp_max = __sp_max;
            r.lp_tank = lp_tank;
            r.abn = abn;
            r.abn_tank = abn_tank;
            return r;
        }
    }
}
