/*
 * Fills one tank equipment row for either the chassis (Body) or the turret: a category icon and
 * name, plus three weapon names and icons. Setting picks the branch from EquipType; a null summary
 * instead shows sample names and random icons. Missing parts fall back to the localized
 * EQUIPMENT_EMPTY text and the "iconBlank" sprite. Widgets are written without null checks, so
 * every field must be assigned.
 */
using UnityEngine;
using UniLinq;

public class MLUITankEquipSetParts : MLUIListPartsBase
{
	public enum EquipType
	{
		Body,
		Turret,
	}

	EquipType m_SkillType;

	public UILabel m_TxCategoryName;
	public UILabel m_TxWeponName1;
	public UILabel m_TxWeponName2;
	public UILabel m_TxWeponName3;

	public UISprite m_SpCategoryIcon;
	public UISprite m_SpWeponIcon1;
	public UISprite m_SpWeponIcon2;
	public UISprite m_SpWeponIcon3;

	/// <summary>
	/// Sprite name shown for an empty weapon slot, shared by both branches.
	/// </summary>
	readonly string m_IconBlank = "iconBlank";

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Both arguments are optional. Setting() with none shows sample data, and a summary with no
	/// type renders the Body row.
	/// </summary>
	public void Setting(SummaryStatusParam i_SummaryStatusParam = null,
						EquipType i_EquipType = EquipType.Body)

	{
		if(i_SummaryStatusParam == null)
		{
			_testSetting();
			return;
		}

		switch(i_EquipType)
		{
		case EquipType.Body:
			_bodySetting(i_SummaryStatusParam);
			break;
		case EquipType.Turret:
			_turretSetting(i_SummaryStatusParam);
			break;
		}		
	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound. So the category icon index is 0
	/// to 5, and each weapon icon index is 7 to 9, chosen independently per slot.
	/// </summary>
	void _testSetting()
	{
		m_TxCategoryName.text = "カテゴリ名";
		m_SpCategoryIcon.spriteName = PlayerCharaDataUtility.GetTankEquipIconName(Random.Range(0,6));
		
		m_TxWeponName1.text = "装備名です";
		m_TxWeponName2.text = "装備名です";
		m_TxWeponName3.text = "装備名です";
		m_SpWeponIcon1.spriteName = PlayerCharaDataUtility.GetHumanEQIconName(Random.Range(7,10));
		m_SpWeponIcon2.spriteName = PlayerCharaDataUtility.GetHumanEQIconName(Random.Range(7,10));
		m_SpWeponIcon3.spriteName = PlayerCharaDataUtility.GetHumanEQIconName(Random.Range(7,10));
	}

	/// <summary>
	/// Uses the three chassis weapon ids from UserTank. A slot whose GetEquipTankParts result is
	/// null keeps the empty text and blank icon. The category label shows the tank's own name.
	/// </summary>
	void _bodySetting(SummaryStatusParam i_SummaryStatusParam)
	{
		m_SpCategoryIcon.spriteName = MLIcon.GetTankBaseIcon(1);//1がBODYのインデックス

		string emptyText = TextGet.GetText( StringTableKeys.KEY.EQUIPMENT_EMPTY );
		string resText1, resText2, resText3;
		resText1= resText2 = resText3 = emptyText;

		string resIcon1, resIcon2, resIcon3;
		resIcon1 = resIcon2 = resIcon3 = m_IconBlank;
		NR_parts_user_tank tank = i_SummaryStatusParam.UserTank;
		NR_parts_user_tank_parts userTankParts1 = i_SummaryStatusParam.GetEquipTankParts( tank.user_chassis_weapon_id_1 );
		NR_parts_user_tank_parts userTankParts2 = i_SummaryStatusParam.GetEquipTankParts( tank.user_chassis_weapon_id_2 );
		NR_parts_user_tank_parts userTankParts3 = i_SummaryStatusParam.GetEquipTankParts( tank.user_chassis_weapon_id_3 );

		if (null != userTankParts1)
		{
			resText1 = userTankParts1.name;
			resIcon1 = userTankParts1.icon;
		}
		if (null != userTankParts2)
		{
			resText2 = userTankParts2.name;
			resIcon2 = userTankParts2.icon;
		}
		if (null != userTankParts3)
		{
			resText3 = userTankParts3.name;
			resIcon3 = userTankParts3.icon;
		}


		m_TxCategoryName.text = tank.name;
		m_TxWeponName1.text = resText1;
		m_TxWeponName2.text = resText2;
		m_TxWeponName3.text = resText3;
		m_SpWeponIcon1.spriteName = resIcon1;
		m_SpWeponIcon2.spriteName = resIcon2;
		m_SpWeponIcon3.spriteName = resIcon3;
	}

	/// <summary>
	/// Uses the same layout as the body row, but for turret weapons. The category label shows the
	/// equipped turret's name instead of the tank name.
	/// </summary>
	void _turretSetting(SummaryStatusParam i_SummaryStatusParam)
	{
		NR_parts_user_tank tank = i_SummaryStatusParam.UserTank;
		NR_parts_user_tank_base turret = null;//ターレットの装備している名前を取りたいので検索
		// Scans every tank base. If several share the turret id, the last one visited is kept;
		// with no match, turret stays null.
		i_SummaryStatusParam.UserTankBase.Do( b =>
			{
				if(b.user_tank_base_id == tank.user_turret_id)
					turret = b;
			});


		m_SpCategoryIcon.spriteName = MLIcon.GetTankBaseIcon(2);//2がターレットのインデックス
		
		string emptyText = TextGet.GetText( StringTableKeys.KEY.EQUIPMENT_EMPTY );
		string resText1, resText2, resText3, resText4;
		resText1 = resText2 = resText3 = resText4= emptyText;
		
		string resIcon1, resIcon2, resIcon3;
		resIcon1 = resIcon2 = resIcon3 = m_IconBlank;
		NR_parts_user_tank_parts userTankParts1 = i_SummaryStatusParam.GetEquipTankParts( tank.user_turret_weapon_id_1 );
		NR_parts_user_tank_parts userTankParts2 = i_SummaryStatusParam.GetEquipTankParts( tank.user_turret_weapon_id_2 );
		NR_parts_user_tank_parts userTankParts3 = i_SummaryStatusParam.GetEquipTankParts( tank.user_turret_weapon_id_3 );
		
		if (null != userTankParts1)
		{
			resText1 = userTankParts1.name;
			resIcon1 = userTankParts1.icon;
		}
		if (null != userTankParts2)
		{
			resText2 = userTankParts2.name;
			resIcon2 = userTankParts2.icon;
		}
		if (null != userTankParts3)
		{
			resText3 = userTankParts3.name;
			resIcon3 = userTankParts3.icon;
		}


		// With no matching turret base, the category label falls back to the empty-equipment text
		// held in resText4.
		if(turret != null){
			resText4 = turret.name;
		}

		m_TxCategoryName.text = resText4;
		m_TxWeponName1.text = resText1;
		m_TxWeponName2.text = resText2;
		m_TxWeponName3.text = resText3;
		m_SpWeponIcon1.spriteName = resIcon1;
		m_SpWeponIcon2.spriteName = resIcon2;
		m_SpWeponIcon3.spriteName = resIcon3;
	}
}
