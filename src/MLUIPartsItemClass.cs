/*
 * Shows which character classes may use a weapon or armor master record by switching five class
 * icons on or off. SetCharacterWeapon and SetCharacterArmor each take the record's comma-separated
 * condition_class. When it is null or empty they build a default class list in its place, then
 * pass the string to setParam. setParam hides every icon and then enables one icon per recognized
 * class code. An empty string is treated as "all classes", so every icon is shown.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class MLUIPartsItemClass : MonoBehaviour
{
	/// <summary>
	/// setParam fixes the order: index 0 SOL, 1 APT, 2 BUL, 3 TAK, 4 HOP. All five entries must be
	/// assigned, since setParam touches each one.
	/// </summary>
	public UISprite[] m_sp_icon = new UISprite[5];
	
	public void SetCharacterWeapon(NR_parts_mst_character_weapon mst_weapon)
	{
		string condition_class = mst_weapon.condition_class;
		if (string.IsNullOrEmpty(condition_class))
		{
			// The default list depends on weapon type: NORMAL gives SOL, APT, BUL and TAK, and
			// ASSIST gives HOP alone.
			List<string> list = new List<string>();

			//ノーマル武器
			if (mst_weapon.type == (int)NR_parts_mst_character_weapon.TYPE.NORMAL)
			{
				list.Add(((int)ML_MST_character_classification_tID.SOL).ToString());
				list.Add(((int)ML_MST_character_classification_tID.APT).ToString());
				list.Add(((int)ML_MST_character_classification_tID.BUL).ToString());
				list.Add(((int)ML_MST_character_classification_tID.TAK).ToString());
			}
			//アシスト武器
			else if (mst_weapon.type == (int)NR_parts_mst_character_weapon.TYPE.ASSIST)
			{
				list.Add(((int)ML_MST_character_classification_tID.HOP).ToString());
			}
			//全て装備可能、なし
			condition_class = string.Join(",", list.ToArray());
		}
		//複数
		setParam(condition_class);
	}
	
	public void SetCharacterArmor(NR_parts_mst_character_armor mst_armor)
	{
		string condition_class = mst_armor.condition_class;
		if (string.IsNullOrEmpty(condition_class))
		{
			List<string> list = new List<string>();
			// Armor has no type branch, so an empty condition_class always defaults to the same
			// four classes as a NORMAL weapon.
			list.Add(((int)ML_MST_character_classification_tID.SOL).ToString());
			list.Add(((int)ML_MST_character_classification_tID.APT).ToString());
			list.Add(((int)ML_MST_character_classification_tID.BUL).ToString());
			list.Add(((int)ML_MST_character_classification_tID.TAK).ToString());

			condition_class = string.Join(",", list.ToArray());
		}
		//複数
		setParam(condition_class);
	}
	
	
	//classclass.csv.rstの"condition_class"の値("110,130,120,140"等)をセット
	private void setParam(string condition_class)
	{
		// A null or empty string shows every icon rather than none.
		if (!string.IsNullOrEmpty(condition_class))
		{
			//全て非表示にする
			m_sp_icon.ToList().Do(e => { e.enabled = false; });
			//表示するものを取得
			string[] n = condition_class.Split(new[]{ ',' });
			
			// Each comma-separated piece goes through int.Parse. A piece that is not an integer
			// throws, leaving only the icons enabled up to that point.
			n.Do(e =>
			{
				switch (int.Parse(e))
				{
				case (int)ML_MST_character_classification_tID.SOL:
					m_sp_icon[0].enabled = true;
					break;
				case (int)ML_MST_character_classification_tID.APT:
					m_sp_icon[1].enabled = true;
					break;
				case (int)ML_MST_character_classification_tID.BUL:
					m_sp_icon[2].enabled = true;
					break;
				case (int)ML_MST_character_classification_tID.TAK:
					m_sp_icon[3].enabled = true;
					break;
				case (int)ML_MST_character_classification_tID.HOP:
					m_sp_icon[4].enabled = true;
					break;
				// Codes that match no class are ignored, and a repeated code just enables the same
				// icon again.
				default:
					break;
				}
			});
		}
		else
		{
			//全て表示にする
			m_sp_icon.ToList().Do(e =>
			{
				e.enabled = true;
			});
		}
	}
}
