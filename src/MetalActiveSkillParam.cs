/*
 * Obsolete types for active skills with a limited number of uses. The serializable data class
 * carries a use count and skill ids. MetalActiveSkillParam extends BattleSkillParam with that
 * counter, a helper flag and a per-instance id drawn from a static counter.
 */
using UnityEngine;

/// <summary>
/// スキルのパラメータ関連
/// </summary>
[System.Obsolete()]
[System.Serializable]
public class MetalActiveSkillParamData
{
	public int use_num;
	public long user_character_skill_id;
	public string mst_skill_detail_id;
}

[System.Obsolete()]
public class MetalActiveSkillParam : BattleSkillParam
{
	/// <summary>
	/// Shared by every instance and incremented by each Init overload. Ids therefore increase
	/// across all instances created in the process.
	/// </summary>
	private static int mst_unique_id = 0;

	bool m_bHelper = false;

	int m_unique_id = 0;
	public bool bHelper
	{
		get
		{
			return m_bHelper;
		}
		set
		{
			m_bHelper = value;
		}
	}

	public int unique_id
	{
		get
		{
			return m_unique_id;
		}
		set
		{
			m_unique_id = value;
		}
	}

	protected int m_use_num;
	public int use_num
	{
		get
		{
			return m_use_num;
		}
		set
		{
			m_use_num = value;
		}
	}

	public void Init(long i_user_character_skill_id)
	{
		m_unique_id = mst_unique_id++;
		base.Init(i_user_character_skill_id);
	}

	public void Init(string i_skill_id, int i_level)
	{
		m_unique_id = mst_unique_id++;
		m_bHelper = true;
		Init(i_skill_id, i_level, 0);
	}

	public void Init(NR_parts_user_character_skill i_CharacterSkill)
	{
		m_unique_id = mst_unique_id++;
		base.Init(i_CharacterSkill);
	}

	/// <summary>
	/// Returns false when the count was already zero. Example: 1 drops to 0 and returns true, while
	/// 0 drops to -1, is clamped back to 0 and returns false.
	/// </summary>
	public bool DecSkillNum()
	{
		m_use_num--;
		if(m_use_num < 0)
		{
			m_use_num = 0;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Refills the count to use_max from the base class's master record; IsFullSkillNum compares
	/// against the same value.
	/// </summary>
	public void RecoverSkillNum()
	{
		m_use_num = m_master.use_max;
	}

	public bool IsFullSkillNum()
	{
		return m_use_num == m_master.use_max;
	}
}
