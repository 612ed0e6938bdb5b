/// <summary>
/// Fills a parts item header with a rarity mark and three text labels (target, kind and part) taken
/// from an item's table type. SetItem picks the texts with MLTextUtility for each table type and
/// hands them to SetParam, which writes them to the labels; SetParam can also be called directly
/// with ready texts.
/// </summary>
public class GaragePartsItemHeader : MLMonoBehaviour
{
    public UISprite m_sp_rarity;  					// レアリティ設定
   public UILabel m_tx_target;	// 対象タイプ
   public UILabel m_tx_kind;		// パーツ種類
   public UILabel m_tx_part;		// 部位

    public void SetItem(IItemPropertyUser item)
    {
        if (item == null)
        {
            // A null item clears all three labels and, with rarity 0, hides the rarity sprite.
            SetParam(0, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            string i_target = string.Empty;
            string i_kind = string.Empty;
            string i_part = string.Empty;

            // Each case fills only the labels its table type has: weapons, tools, tank parts and
            // tank weapons set target and kind, armor and tank bases set only the part, and tank
            // shells set only the kind. Any other table type leaves all three empty while the
            // rarity is still shown.
            switch (item.table_type)
            {
                case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON: // 武器SS
                    {
                        // The casts in this switch require the item to be the matching concrete
                        // class; any other class throws InvalidCastException.
                        NR_parts_user_character_weapon ws = (NR_parts_user_character_weapon)item;
                        i_target = MLTextUtility.GetTargetRangeText(ws.attack_target_type);
                        i_kind = MLTextUtility.GetCharaWeaponKindText(item.kind);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR: // アーマー
                    {
                        i_part = MLTextUtility.GetCharaArmorTypeText(item.type);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.TOOL: // 武器tool
                    {
                        NR_parts_user_tool sw = (NR_parts_user_tool)item;
                        i_target = MLTextUtility.GetTargetSideText(sw.master_data.target_1);
                        i_kind = MLTextUtility.GetToolKindText(item.kind);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE: // 戦車ベース
                    {
                        i_part = MLTextUtility.GetTankBaseTypeText(item.type);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS: // 戦車パーツ
                    {
                        NR_parts_user_tank_parts tp = (NR_parts_user_tank_parts)item;
                        i_target = MLTextUtility.GetTargetRangeText(tp.attack_target_type);
                        i_kind = MLTextUtility.GetTankPartsTypeText(item.type, item.kind);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER: // 戦車の武器
                    {
                        NR_parts_user_tank_other to = (NR_parts_user_tank_other)item;
                        i_target = MLTextUtility.GetTargetRangeText(to.master_data.attack_target_type);
                        // Tank weapons and shells pass fixed type and kind arguments instead of
                        // the item's own values.
                        i_kind = MLTextUtility.GetTankPartsTypeText(6, 0);
                        break;
                    }
                case (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL: // エンジン
                    {
                        i_kind = MLTextUtility.GetTankPartsTypeText(5, 0);
                        break;
                    }
            }

            SetParam(item.rarity, i_target, i_kind, i_part);
        }
    }

    //------------------------------------
    // UI設定
    //------------------------------------
    public void SetParam(int rarity, string i_target, string i_kind, string i_part)
    {
        // レアリティ設定
        if (rarity > 0)
        {
            // Only a positive rarity shows the mark; zero or negative hides the sprite and leaves
            // its last sprite name unchanged.
            m_sp_rarity.enabled = true;
            m_sp_rarity.spriteName = AppUtility.GetRarityMarkImageName(rarity);
        }
        else
        {   // 非選択
            m_sp_rarity.enabled = false;
        }

        m_tx_kind.text = i_kind;
        m_tx_target.text = i_target;
        m_tx_part.text = i_part;
    }
}
