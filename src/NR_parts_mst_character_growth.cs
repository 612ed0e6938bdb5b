/*
 * Holds one row of a character growth master table. initialize fills the row from a dictionary
 * keyed by column name. The GetIncrease methods turn each stored maximum into a random stat gain.
 * getCombinationData writes the row back out as one comma-separated record.
 */
using System;

/// <summary>
/// キャラクター成長度毎のパラメータテーブル
/// </summary>
[Serializable]
public class NR_parts_mst_character_growth : NR_Base_parts
{
	/// <summary>
	/// キャラクター成長テーブルのデータ構造
	/// </summary>
	string m_character_growth_id;
	int   m_character_class;
	/// <summary>
	/// Each m_increase_ field is the upper bound passed to the matching GetIncrease method, not a
	/// fixed gain.
	/// </summary>
	int   m_increase_hp;
	int   m_increase_perception;
	int   m_increase_combat;
	int   m_increase_operation;
	int   m_increase_lucky;

	//----------------------------------------------------
	// アクセサ

	public string character_growth_id
	{
		get{ return this.m_character_growth_id;	}
	}

	public int character_class
	{
		get{ return this.m_character_class;	}
	}

	public int increase_hp
	{
		get{ return this.m_increase_hp;	}
	}
	
	public int increase_perception
	{
		get{ return this.m_increase_perception;	}
	}

	public int increase_combat
	{
		get{ return this.m_increase_combat;	}
	}

	public int increase_operation
	{
		get{ return this.m_increase_operation;	}
	}
	public int increase_lucky
	{
		get{ return this.m_increase_lucky;	}
	}


	//----------------------------------------------------
	public override bool initialize(System.Collections.Generic.Dictionary<object, object> i_Data)
	{
		// A null dictionary fails at once and leaves every field unchanged.
		if (i_Data == null)
			return false;

		// Columns are parsed in order and the method stops at the first failure, so fields parsed
		// before it keep their new values while later ones keep their old ones.
		if (!_parse(ref	this.m_character_growth_id,			i_Data, "character_growth_id", true)) 					return false;
		if (!_parse(ref	this.m_character_class,			i_Data, "character_class"))					return false;
		if (!_parse(ref	this.m_increase_hp,				i_Data, "increase_hp"))						return false;
		if (!_parse(ref	this.m_increase_perception,		i_Data, "increase_perception"))				return false;
		if (!_parse(ref	this.m_increase_combat,			i_Data, "increase_combat"))					return false;
		if (!_parse(ref	this.m_increase_operation,		i_Data, "increase_operation"))				return false;
		if (!_parse(ref	this.m_increase_lucky,			i_Data, "increase_lucky"))					return false;
		return true;
	}

    /// <summary>
    /// HP上昇ランダム値の取得
    /// </summary>
    public int GetIncreaseHp()
    {
        // A zero maximum returns 0 without calling RandomRange, so a zero in the table means no
        // gain at all. Otherwise the bounds are 1 and the table value: for example, increase_hp 5
        // calls RandomRange(1, 5).
        if (this.increase_hp == 0)
        {
            return 0;
        }

        return MathUtil.RandomRange(1, (this.increase_hp));
    }
	
    /// <summary>
    /// Perception上昇ランダム値の取得
    /// </summary>
    public int GetIncreasePerception()
    {
        if (this.increase_perception == 0)
        {
            return 0;
        }

        return MathUtil.RandomRange(1, (this.increase_perception));
    }
	
    /// <summary>
    /// Combat上昇ランダム値の取得
    /// </summary>
    public int GetIncreaseCombat()
    {
        if (this.increase_combat == 0)
        {
            return 0;
        }

        return MathUtil.RandomRange(1, (this.increase_combat));
    }

    /// <summary>
    /// Operation上昇ランダム値の取得
    /// </summary>
    public int GetIncreaseOperation()
    {
        if (this.increase_operation == 0)
        {
            return 0;
        }

        return MathUtil.RandomRange(1, (this.increase_operation));
    }

    /// <summary>
    /// Lucky上昇ランダム値の取得
    /// </summary>
    public int GetIncreaseLucky()
    {
        if (this.increase_lucky == 0)
        {
            return 0;
        }

        return MathUtil.RandomRange(1, (this.increase_lucky));
    }
	
    //----------------------------------------------------
    // マスターデータ組み合わせ
    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Fields follow the same order as the columns in initialize, for example
        // "g1,2,5,3,4,1,2;". The trailing semicolon ends the record, so several rows can be joined
        // into one string.
        sb.Append(
            this.m_character_growth_id + "," 
            +this.m_character_class + "," 
            +this.m_increase_hp + "," 
            + this.m_increase_perception  + ","
            +this.m_increase_combat + ","
            +this.m_increase_operation + ","
            +this.m_increase_lucky + ";"
        );

        return sb.ToString();
    }
}
