using System.Collections.Generic;
using UnityEngine;
using CHARADATA_AI = Battle2AI.AIFightEngine.CHARADATA_AI;

/// <summary>
/// Status comparison panel of the equip screens. Each window is a child object named after a
/// Windows member and carrying an EquipParamView; a missing child is skipped. Init shows a
/// character's (or tank's) values and the weapon's offence attributes; SetColors colours this
/// panel's numbers against another set: higher blue, lower red, equal white.
/// </summary>
public class StatusViewUi : MonoBehaviour
{
	public enum ViewType
	{
		Avatar,
		Tank,
	}

	/// <summary>
	/// Window indexes as SetActives takes them; the weapon screens hide 2 and 3 and show
	/// OffenseAttr, the armour screens the opposite.
	/// </summary>
	public enum Windows
	{
		Status = 0,			// HP (SP for tanks), offense, defense, hit, speed, avoidance
		Ability,			// combat, operation, perception, lucky
		DefenseAttr,		// attribute resistances
		Abnormal,			// status resistances
		OffenseAttr,		// the weapon's attribute bonuses
	}

	/// <summary>The weapon shown in OffenseAttr (a character weapon or tank part master), or null.</summary>
	public IItemPropertyMaster myWeapon { get; private set; }

	public CHARADATA_AI myParam { get; private set; }

	ViewType m_viewType = ViewType.Avatar;
	Dictionary<Windows, EquipParamView> m_views;
	Dictionary<Windows, List<int>> m_values = new Dictionary<Windows, List<int>>();

	void Setup()
	{
		if (m_views != null)
		{
			return;
		}
		m_views = new Dictionary<Windows, EquipParamView>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!System.Enum.IsDefined(typeof(Windows), child.name))
			{
				continue;
			}
			EquipParamView view = child.GetComponent<EquipParamView>();
			if (view == null)
			{
				continue;
			}
			view.SortId();
			m_views[(Windows)System.Enum.Parse(typeof(Windows), child.name)] = view;
		}
	}

	public void Init(CHARADATA_AI param, ViewType type)
	{
		myParam = param;
		m_viewType = type;
		Draw();
	}

	public void Init(CHARADATA_AI param, IItemPropertyMaster weapon)
	{
		myParam = param;
		myWeapon = weapon;
		m_viewType = (weapon is NR_parts_mst_tank_parts) ? ViewType.Tank : ViewType.Avatar;
		Draw();
	}

	/// <summary>
	/// Shows what src shows.
	/// </summary>
	public void Copy(StatusViewUi src, ViewType type)
	{
		myParam = src.myParam;
		myWeapon = src.myWeapon;
		m_viewType = type;
		Draw();
	}

	public void SetAllActives(bool active)
	{
		Setup();
		foreach (EquipParamView view in m_views.Values)
		{
			view.gameObject.SetActive(active);
		}
	}

	public void SetActives(bool active, params int[] windows)
	{
		Setup();
		foreach (int w in windows)
		{
			EquipParamView view;
			if (m_views.TryGetValue((Windows)w, out view))
			{
				view.gameObject.SetActive(active);
			}
		}
	}

	public void SetActives(bool active, params Windows[] windows)
	{
		int[] indexes = new int[windows.Length];
		for (int i = 0; i < windows.Length; i++)
		{
			indexes[i] = (int)windows[i];
		}
		SetActives(active, indexes);
	}

	/// <summary>
	/// Colours the character windows against compare.
	/// </summary>
	public void SetColors(CHARADATA_AI compare, ViewType type)
	{
		if (compare == null)
		{
			return;
		}
		Setup();
		ColorWindow(Windows.Status, StatusValues(compare, type));
		ColorWindow(Windows.Ability, AbilityValues(compare));
		ColorWindow(Windows.DefenseAttr, DefenseAttrValues(compare));
		ColorWindow(Windows.Abnormal, AbnormalValues(compare));
	}

	/// <summary>
	/// Colours the offence attribute window against the weapon compare (no weapon counts as all 0).
	/// </summary>
	public void SetColors(IItemPropertyMaster compare, ViewType type = ViewType.Avatar)
	{
		Setup();
		ColorWindow(Windows.OffenseAttr, OffenseAttrValues(compare));
	}

	void Draw()
	{
		Setup();
		if (myParam != null)
		{
			Show(Windows.Status, StatusValues(myParam, m_viewType));
			Show(Windows.Ability, AbilityValues(myParam));
			Show(Windows.DefenseAttr, DefenseAttrValues(myParam));
			Show(Windows.Abnormal, AbnormalValues(myParam));
		}
		Show(Windows.OffenseAttr, OffenseAttrValues(myWeapon));
	}

	void Show(Windows window, List<int> values)
	{
		m_values[window] = values;
		EquipParamView view;
		if (m_views.TryGetValue(window, out view))
		{
			view.View(values);
			foreach (UILabel label in view.labels)
			{
				label.color = MLTextColor.White;
			}
		}
	}

	void ColorWindow(Windows window, List<int> compare)
	{
		EquipParamView view;
		List<int> shown;
		if (!m_views.TryGetValue(window, out view) || !m_values.TryGetValue(window, out shown))
		{
			return;
		}
		int n = Mathf.Min(view.labels.Length, Mathf.Min(shown.Count, compare.Count));
		for (int i = 0; i < n; i++)
		{
			if (shown[i] > compare[i])
			{
				view.labels[i].color = MLTextColor.Blue;
			}
			else if (shown[i] < compare[i])
			{
				view.labels[i].color = MLTextColor.Red;
			}
			else
			{
				view.labels[i].color = MLTextColor.White;
			}
		}
	}

	static List<int> StatusValues(CHARADATA_AI p, ViewType type)
	{
		// The first row is HP for characters and SP for tanks; both are kept in hp_max.
		return new List<int> { (int)p.hp_max, p.cparam.offense, p.cparam.defense, p.cparam.hit, p.cparam.speed, p.cparam.avoidance };
	}

	static List<int> AbilityValues(CHARADATA_AI p)
	{
		return new List<int> { p.cparam.combat, p.cparam.operation, p.cparam.perception, p.cparam.lucky };
	}

	static List<int> DefenseAttrValues(CHARADATA_AI p)
	{
		return new List<int>
		{
			AppUtility.ToleranceViewParam(p.cparam.attr_normal),
			AppUtility.ToleranceViewParam(p.cparam.attr_fire),
			AppUtility.ToleranceViewParam(p.cparam.attr_cold),
			AppUtility.ToleranceViewParam(p.cparam.attr_electric),
			AppUtility.ToleranceViewParam(p.cparam.attr_sonic),
			AppUtility.ToleranceViewParam(p.cparam.attr_lazer),
			AppUtility.ToleranceViewParam(p.cparam.attr_water),
			AppUtility.ToleranceViewParam(p.cparam.attr_air),
		};
	}

	static List<int> AbnormalValues(CHARADATA_AI p)
	{
		return new List<int>
		{
			AppUtility.ToleranceViewParam(p.cparam.abnr_poison),
			AppUtility.ToleranceViewParam(p.cparam.abnr_acid),
			AppUtility.ToleranceViewParam(p.cparam.abnr_paralysis),
			AppUtility.ToleranceViewParam(p.cparam.abnr_sleep),
			AppUtility.ToleranceViewParam(p.cparam.abnr_chaos),
			AppUtility.ToleranceViewParam(p.cparam.abnr_flame),
			AppUtility.ToleranceViewParam(p.cparam.abnr_freeze),
			AppUtility.ToleranceViewParam(p.cparam.abnr_gas),
		};
	}

	static List<int> OffenseAttrValues(IItemPropertyMaster weapon)
	{
		NR_parts_mst_character_weapon cw = weapon as NR_parts_mst_character_weapon;
		if (cw != null)
		{
			return new List<int> { cw.bonus_attr_normal, cw.bonus_attr_fire, cw.bonus_attr_cold, cw.bonus_attr_electric, cw.bonus_attr_sonic, cw.bonus_attr_lazer, cw.bonus_attr_water, cw.bonus_attr_air };
		}
		NR_parts_mst_tank_parts tp = weapon as NR_parts_mst_tank_parts;
		if (tp != null)
		{
			return new List<int> { tp.bonus_attr_normal, tp.bonus_attr_fire, tp.bonus_attr_cold, tp.bonus_attr_electric, tp.bonus_attr_sonic, tp.bonus_attr_lazer, tp.bonus_attr_water, tp.bonus_attr_air };
		}
		return new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
	}
}
