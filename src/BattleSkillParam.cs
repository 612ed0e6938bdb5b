/// <summary>
/// Joins one character skill's user record, per-level detail master row and category master row,
/// and exposes their fields as read-only properties. The Init overloads resolve these rows from
/// user data or from a skill id and level. InitSkill also keeps a MetalActiveSkillParam, and the
/// unique id and use count are read and changed through it. BattleSkillParamData is a serializable
/// record of those ids and the use count.
/// </summary>
[System.Serializable]
public class BattleSkillParamData
{
    public int unique_id;
    public int use_num;
    public long user_character_skill_id;
    public string skill_detail_id;	//	mst_skill_detail の サーバーから送られてきたスキルID
}

public class BattleSkillParam
{
    /// <summary>
    /// Set only by InitSkill or the one-argument constructor; unique_id, use_num, DecSkillNum and
    /// RecoverSkillNum all go through it, so the Init overloads alone leave those unusable.
    /// </summary>
    private MetalActiveSkillParam m_base;
    private NR_parts_user_character_skill m_user_character_skill;
    private NR_parts_mst_skill m_category;
    /// <summary>
    /// Most properties forward fields of this row, so an Init overload or InitSkill must run before
    /// they are read.
    /// </summary>
    protected NR_parts_mst_skill_detail m_master;

    public BattleSkillParam() { }

    public BattleSkillParam(MetalActiveSkillParam i_skill_param)
    {
        InitSkill(i_skill_param);
    }

    public NR_parts_user_character_skill user_character_skill
    {
        get { return m_user_character_skill; }
    }

    public NR_parts_user_character_skill user_data
    {
        get { return m_user_character_skill; }
    }

    public long user_character_skill_id
    {
        // Yields 0 instead of throwing when no user record is held.
        get { return m_user_character_skill == null ? 0 : m_user_character_skill.user_character_skill_id; }
    }

    public NR_parts_mst_skill category
    {
        get { return m_category; }
    }

    public NR_parts_mst_skill_detail master
    {
        get { return m_master; }
    }
    public int unique_id
    {
        get { return m_base.unique_id; }
    }

    /// <summary>
    /// レベル中間テーブルID：このスキルに該当するmst_skill_detail.skill_detail_idの値を返す
    /// </summary>
    public string mst_skill_detail_id
    {
        get { return m_master.skill_detail_id; }
    }

    public MLConstantEnum.SKILL_CATEGORY_KIND kind
    {
        // The raw master int is cast without a range check, so an out-of-range value passes
        // through as an unnamed enum value; target_1 and target_2 behave the same way.
        get { return (MLConstantEnum.SKILL_CATEGORY_KIND)m_category.kind; }
    }

    public string name
    {
        get { return m_category.name; }
    }

    public int level
    {
        get { return m_master.level; }
    }
    /**
	使用回数
	*/
    public int use_max
    {
        get { return m_master.use_max; }
    }

    public int use_condition
    {
        get { return m_master.use_condition; }
    }
    public int timing_1
    {
        get { return m_master.timing_1; }
    }
    public int timing_2
    {
        get { return m_master.timing_2; }
    }
    public MLConstantEnum.TARGET_SIDE target_1
    {
        get { return (MLConstantEnum.TARGET_SIDE)m_master.target_1; }
    }
    public MLConstantEnum.TARGET_RANGE target_2
    {
        get { return (MLConstantEnum.TARGET_RANGE)m_master.target_2; }
    }
    public int target_3
    {
        get { return m_master.target_3; }
    }
    public string skill_effect_id
    {
        get { return m_master.skill_effect_id; }
    }
    public string val
    {
        get { return m_master.val; }
    }
    public int duration_type
    {
        get { return m_master.duration_type; }
    }
    public string duration_val
    {
        get { return m_master.duration_val; }
    }
    public string description
    {
        get { return m_master.description; }
    }
    public string use_description
    {
        get { return m_master.use_description; }
    }

    public int use_num
    {
        get { return m_base.use_num; }
        // Writes go to the shared MetalActiveSkillParam, so every holder of that object sees the
        // new count.
        set { m_base.use_num = value; }
    }

    public bool DecSkillNum()
    {
        return m_base.DecSkillNum();
    }
    public void RecoverSkillNum()
    {
        m_base.RecoverSkillNum();
    }

    public void Init(long i_user_character_skill_id)
    {
        // Uses the asserting lookup, then hands the record to the record overload.
        Init(Global.param.user.GetUserCharacterSkillData(i_user_character_skill_id, true));
    }

    public void Init(NR_parts_user_character_skill[] i_list, long i_user_character_skill_id)
    {
        // Takes the first entry whose user skill id matches.
        Init(System.Array.Find(i_list, e => e.user_character_skill_id == i_user_character_skill_id));
    }

    public void Init(NR_parts_user_character_skill i_CharacterSkill)
    {
        // The string overload looks the user record up again by its id, so the stored record is
        // whatever Global.param.user returns for it.
        Init(i_CharacterSkill.skill_id, i_CharacterSkill.skill_level, i_CharacterSkill.user_character_skill_id);
    }

    /// <summary>
    /// The user record is looked up without an assert: helper and equipment skills pass 0 and get none.
    /// </summary>
    public void Init(string i_skill_id, int i_level, long i_user_character_skill_id = 0)
    {
        m_user_character_skill = Global.param.user.GetUserCharacterSkillData(i_user_character_skill_id, false);
        // Order matters: the detail row, chosen by skill id and level, supplies the skill_id that
        // selects the category row.
        m_master = Global.param.master.GetMstSkillDetailDataByLevel(i_skill_id, i_level, true);
        m_category = Global.param.master.GetMstSkillData(m_master.skill_id, true);
    }

    public void InitSkill(MetalActiveSkillParam i_skill_param)
    {
        m_base = i_skill_param;

        // Unlike Init, this resolves the detail row directly by the detail id on the passed
        // param's master rather than by skill id and level.
        _InitSkill(
          i_skill_param.unique_id,  //	ユニークID
          i_skill_param.master.skill_detail_id,
          i_skill_param.user_character_skill_id
          );
    }

    private void _InitSkill(int i_unique_id, string i_mst_skill_detail_id, long i_user_character_skill_id)
    {
        // 引数で指定したIDで、スキルデータ：NR_parts_user_character_skillを取得
        m_user_character_skill = Global.param.user.GetUserCharacterSkillData(i_user_character_skill_id, true);
        // 引数で指定したIDで、スキルレベルごとの詳細な中間テーブルデータ：NR_parts_mst_skill_detailを取得
        m_master = Global.param.master.GetMstSkillDetailData(i_mst_skill_detail_id, true);
        // →スキルデータ：NR_parts_user_character_skillの側にmaster変数で取得したIDを入れているので、そこから取得が可能
        m_category = Global.param.master.GetMstSkillData(m_master.skill_id, true);
    }
}
