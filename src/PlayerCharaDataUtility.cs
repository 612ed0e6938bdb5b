/*
 * Maps an index to a sprite name for job marks, job names, weapon, tank equipment and skill icons,
 * and turns HP into a gauge ratio. Each getter indexes its array directly with no bounds check.
 * The arrays hold five jobs, ten weapon icons, seven tank equipment icons and six skill icons, so
 * an index outside those ranges throws IndexOutOfRangeException.
 */
using UnityEngine;

public class PlayerCharaDataUtility
{




	//---------------------------------------------------
	//---------------------------------------------------
	// Public Enum
	//---------------------------------------------------
	/// <summary>
	/// 職業区分
	/// </summary>
	public enum JobKind
	{
		/// <summary>
		/// JobKind values 0 to 4 follow the order of m_jobArray and m_jobNameArray, so (int)JobKind
		/// can index either one.
		/// </summary>
		Hunter = 0,	// ハンター
		Soldier,	// 兵士
		Mechanic,	// 技術士
		Trader,		// 商人
		Animal,		// 動物
	};

	// 職業マーク配列
	private static readonly string[] m_jobArray = new string[]
	{
		"jobMark01",	// ハンター
		"jobMark02",	// 兵士
		"jobMark03",	// 技術士
		"jobMark04",	// 商人
		"jobMark05",	// 動物
	};

	// 職業名配列
	private static readonly string[] m_jobNameArray = new string[]
	{
		"jobName01",	// ハンター
		"jobName02",	// 兵士
		"jobName03",	// 技術士
		"jobName04",	// 商人
		"jobName05",	// 動物
	};

	// 攻撃装備アイコン配列
	private static readonly string[] m_EquipWeponIcons = new string[]
	{
		"iArms01", "iArms02", "iArms03", "iArms04", "iArms05", "iArms06", "iArms07",
		"iArms08", "iArms09", "iArms10",
	};

	// 防御装備アイコン配列
	private static readonly string[] m_TankEquipIcons = new string[]
	{
		"iEquipT00", "iEquipT01", "iEquipT02", "iEquipT03", "iEquipT04", "iEquipT05",
		"iEquipT06",
	};

	// スキルアイコン配列
	private static readonly string[] m_SkillIcons = new string[]
	{
		"iSkill00", "iSkill01", "iSkill02", "iSkill03", "iSkill04", "iSkill05"
	};



	//---------------------------------------------------
	//---------------------------------------------------
	// Public Method
	//---------------------------------------------------

	/// <summary>
	/// プレイヤーキャラ職業スプライトファイル名取得
	/// </summary>
	public static string GetJobMarkSpName( int i_Index )
	{
		// Valid indexes are 0 to 4, matching JobKind.
		return m_jobArray[i_Index];
	}

	/// <summary>
	/// プレイヤーキャラ職業名スプライトファイル名取得
	/// </summary>
	public static string GetJobNameSpName( int i_Index )
	{
		return m_jobNameArray[i_Index];
	}

	/// <summary>
	/// HPゲージ取得
	/// </summary>
	public static float GetHpSliderValue( int i_nowHp, int i_maxHp )
	{
		// Uses float division, so 30 of 120 gives 0.25. The result is not clamped: current above
		// max gives more than 1, and a max of 0 gives infinity or NaN instead of an exception.
		float fResult = (float)i_nowHp / (float)i_maxHp;
		return fResult;
	}

	// 攻撃装備アイコンファイル名取得
	public static string GetHumanEQIconName( int i_Index )
	{
		// Valid indexes are 0 to 9 here, 0 to 6 for tank equipment and 0 to 5 for skills.
		return m_EquipWeponIcons[i_Index];
	}

	// 防御装備アイコンファイル名取得
	public static string GetTankEquipIconName( int i_Index )
	{
		return m_TankEquipIcons[i_Index];
	}

	// スキルアイコンファイル名取得
	public static string GetSkillIconName( int i_Index )
	{
		return m_SkillIcons[i_Index];
	}

}
