/*
 * Extension methods that turn an item's master or user record into display and category values:
 * sprite names, rarity letters, coloured names, shop and sale category codes, and equipment type
 * numbers and labels. Most category decisions start from GetPrefix, the text of item_id before the
 * first underscore, and some then branch further on type or kind. The table_type-based methods
 * cast an IItemPropertyUser to the concrete record class for its table, so the object must really
 * be that class. The split, merge, user-item and new-item helpers only forward to AppUtility or
 * Global.param.user.
 */
using System.Collections.Generic;

/// <summary>
/// アイテムプロパティの拡張メソッド
/// </summary>
internal static class IItemPropertyExtensions
{
  /// <summary>
  /// Returns everything before the first underscore of item_id, for example "HW" for "HW_12"; an id
  /// with no underscore comes back whole.
  /// </summary>
  public static string GetPrefix(this IItemPropertyMaster property)
  {
    return property.item_id.Split(new char[] { '_' })[0];
  }

  /// <summary>
  /// Builds the background sprite name from rarity using a zero-based, two-digit index.
  /// </summary>
  public static string GetRaritySpriteName(this IItemPropertyMaster property)
  {
    int v_index = property.rarity - 1;
    // Rarity 1 gives index 0 and "rarityBg00", rarity 5 gives "rarityBg04"; rarity 0 or below
    // would give a negative index, so it falls back to 99 and "rarityBg99".
    if (v_index < 0)
      v_index = 99;
    return string.Format("rarityBg{0:D2}", v_index);
  }

  /// <summary>
  /// Same rule as the master overload, applied to a user-owned item's rarity.
  /// </summary>
  public static string GetRaritySpriteName(this IItemPropertyUser property)
  {
    int v_index = property.rarity - 1;
    if (v_index < 0)
      v_index = 99;
    return string.Format("rarityBg{0:D2}", v_index);
  }

  /// <summary>
  /// Maps rarity 1 to 5 onto the letter codes; any other rarity gives an empty string, not null.
  /// </summary>
  public static string GetRarityString(this IItemPropertyMaster property)
  {
    switch (property.rarity)
    {
      case 5: return "UR";
      case 4: return "SR";
      case 3: return "R";
      case 2: return "UC";
      case 1: return "C";
      default: return string.Empty;
    }
  }

  /// <summary>
  /// Groups item prefixes into shop categories 1 to 6; an unlisted prefix leaves the result at 0.
  /// </summary>
  public static int GetShopCategory(this IItemPropertyMaster property)
  {
    int v_category = 0;
    switch (property.GetPrefix())
    {
      case "HW":
      case "HA":
      case "HO":
        v_category = 1;
        break;
      case "TC":
      case "TT":
      case "TF":
      case "TW":
      case "TU":
      case "TE":
      case "TA":
      case "TO":
        v_category = 3;
        break;
      case "AW":
        v_category = 2;
        break;
      case "HI":
      case "AI":
        v_category = 4;
        break;
      case "TI":
      case "TS":
        v_category = 5;
        break;
      case "MI":
        v_category = 6;
        break;
    }
    return v_category;
  }

  /// <summary>
  /// Returns a three-digit sale category chosen first by prefix and, for HA, TW, HI, TI and MI,
  /// then by type or kind. When that inner value matches no case the result stays 0.
  /// </summary>
  public static int GetItemCategoryForUserSale(this IItemPropertyMaster property)
  {
    int v_category = 0;
    switch (property.GetPrefix())
    {
      case "HW":
        v_category = 101;
        break;
      case "HA":
        // The HA type values are bit flags: 10 is 2|8, 18 is 2|16 and 26 is 2|8|16, so every
        // listed combination that includes 2 goes to 111, while 24 (8|16) goes to 112 with plain
        // 8.
        switch (property.type)
        {
          case 1: v_category = 110; break;
          case 2:
          case 10:
          case 18:
          case 26: v_category = 111; break;
          case 8:
          case 24: v_category = 112; break;
          case 4: v_category = 113; break;
          case 16: v_category = 114; break;
          case 64: v_category = 120; break;
          case 128: v_category = 121; break;
          case 32: v_category = 122; break;
        }
        break;
      case "HO":
        // HO shares 403 with HI kind 7, so both land in the same sale category.
        v_category = 403;
        break;
      case "TW":
        switch (property.kind)
        {
          case 11: v_category = 201; break;
          case 12: v_category = 202; break;
          case 13: v_category = 203; break;
        }
        break;
      case "TU":
        v_category = 212;
        break;
      case "TE":
        v_category = 213;
        break;
      case "TA":
        v_category = 214;
        break;
      case "TT":
        v_category = 215;
        break;
      case "TF":
        v_category = 216;
        break;
      case "TC":
        v_category = 211;
        break;
      case "TO":
        v_category = 299;
        break;
      case "AW":
        v_category = 301;
        break;
      case "HI":
        switch (property.kind)
        {
          case 1: v_category = 401; break;
          case 2: v_category = 402; break;
          case 7: v_category = 403; break;
        }
        break;
      case "AI":
        v_category = 410;
        break;
      case "TI":
        switch (property.kind)
        {
          case 1: v_category = 501; break;
          case 2: v_category = 502; break;
          case 7: v_category = 504; break;
        }
        break;
      case "TS":
        v_category = 503;
        break;
      case "MI":
        switch (property.kind)
        {
          case 3: v_category = 601; break;
          case 4: v_category = 602; break;
          case 5: v_category = 603; break;
          case 6: v_category = 604; break;
          case 7: v_category = 605; break;
        }
        break;
    }
    return v_category;
  }

  /// <summary>
  /// True only for shop categories 1, 2 and 3, that is the HW, HA, HO, AW and T-prefixed equipment
  /// prefixes listed in GetShopCategory.
  /// </summary>
  public static bool IsSingleStockCategory(this IItemPropertyMaster property)
  {
    int v_category = property.GetShopCategory();
    return v_category == 1 || v_category == 2 || v_category == 3;
  }

  /// <summary>
  /// Forwards the sequence unchanged to AppUtility.SplitItemPropertyUser.
  /// </summary>
  public static IEnumerable<ItemPropertyUserWrapForSell<T>> SplitToWrap<T>(this IEnumerable<T> items) where T : IItemPropertyUser
  {
    return AppUtility.SplitItemPropertyUser<T>(items);
  }

  /// <summary>
  /// Forwards the wrapped sequence to AppUtility.MergeItemPropertyUser.
  /// </summary>
  public static IEnumerable<ItemPropertyUserWrapForSell<T>> MergeOfNumber<T>(this IEnumerable<ItemPropertyUserWrapForSell<T>> items) where T : IItemPropertyUser
  {
    return AppUtility.MergeItemPropertyUser<T>(items);
  }

  /// <summary>
  /// Picks the label text by table_type; any table not listed returns "?".
  /// </summary>
  public static string GetEqTypeString(this IItemPropertyMaster property)
  {
    switch (property.table_type)
    {
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
        return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_WEAPON);
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
        // type & -type keeps only the lowest set bit, so an armor with type 10 (2|8) is labelled
        // as type 2.
        return MLTextUtility.GetCharaArmorTypeText(property.type & -property.type);
      case (int)MLConstantEnum.TABLE_TYPE.TOOL:
        return MLTextUtility.GetToolKindText(property.kind);
      case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE:
        return MLTextUtility.GetTankBaseTypeText(property.type);
      case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
        return MLTextUtility.GetTankPartsTypeText(property.type, property.kind);
      case (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER:
        // Other and shell tank items have no per-item type here, so fixed arguments are passed: 6
        // for other and 5 for shell, each with kind 0.
        return MLTextUtility.GetTankPartsTypeText(6, 0);
      case (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL:
        return MLTextUtility.GetTankPartsTypeText(5, 0);
      default:
        return "?";
    }
  }

  /// <summary>
  /// Returns the number that identifies an item's equipment type within its table, using the same
  /// fields as GetEqTypeString; weapons always return 0 and unknown tables int.MaxValue.
  /// </summary>
  public static int GetEqTypeNumber(this IItemPropertyMaster property)
  {
    switch (property.table_type)
    {
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
        return 0;
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
        return property.type & -property.type;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE:
        return property.type;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
        if (property.type != 4)
          return property.kind;
        return property.type;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER:
        return property.kind;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL:
        return property.type;
      case (int)MLConstantEnum.TABLE_TYPE.TOOL:
        return property.kind;
      default:
        return int.MaxValue;
    }
  }

  /// <summary>
  /// Reads enhance_num by casting to the record class for table_type; a mismatched object throws
  /// InvalidCastException. Tables without enhancement return -1.
  /// </summary>
  public static int GetEnhanceNumber(this IItemPropertyUser property)
  {
    switch (property.table_type)
    {
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
        return ((NR_parts_user_character_weapon)property).enhance_num;
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
        return ((NR_parts_user_character_armor)property).enhance_num;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
        return ((NR_parts_user_tank_parts)property).enhance_num;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE:
        return ((NR_parts_user_tank_base)property).enhance_num;
      default:
        return -1;
    }
  }

  /// <summary>
  /// Wraps the name in a colour tag when a rule matches, otherwise returns it unchanged.
  /// </summary>
  public static string GetNameForDisplay(this IItemPropertyUser property)
  {
    string v_color = string.Empty;
    switch (property.table_type)
    {
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
        if (((NR_parts_user_character_weapon)property).porting_character_weapon_id != null)
          v_color = "00b4ff";
        break;
      case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
        if (((NR_parts_user_character_armor)property).porting_character_armor_id != null)
          v_color = "00b4ff";
        break;
      case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
        if (((NR_parts_user_tank_parts)property).porting_tank_parts_id != null)
          v_color = "00b4ff";
        break;
      case (int)MLConstantEnum.TABLE_TYPE.TOOL:
        // Tools are highlighted only when rarity is at least 4 and kind is 3, 4 or 5; a rarity 3
        // tool of kind 4 keeps its plain name.
        if (property.rarity >= 4 && (property.kind == 3 || property.kind == 4 || property.kind == 5))
          v_color = "ffa200";
        break;
    }
    // Format places the colour first, so "Sword" with "00b4ff" becomes "[00b4ff]Sword[-]".
    return v_color != string.Empty ? string.Format("[{1}]{0}[-]", property.name, v_color) : property.name;
  }

  /// <summary>
  /// Master records carry no porting ids, so only the tool rule from the user overload applies
  /// here.
  /// </summary>
  public static string GetNameForDisplay(this IItemPropertyMaster property)
  {
    string v_color = string.Empty;
    if (property.table_type == (int)MLConstantEnum.TABLE_TYPE.TOOL && property.rarity >= 4)
    {
      if (property.kind == 3 || property.kind == 4 || property.kind == 5)
        v_color = "ffa200";
    }
    return v_color != string.Empty ? string.Format("[{1}]{0}[-]", property.name, v_color) : property.name;
  }

  /// <summary>
  /// Looks up the user's acquisition record for this item_id through Global.param.user, passing
  /// false as the second argument.
  /// </summary>
  public static NR_parts_user_get_item GetUserGetItem(this IItemPropertyMaster property)
  {
    return Global.param.user.GetUserGetItemDataByItemId(property.item_id, false);
  }

  /// <summary>
  /// Asks AppUtility.IsNewItem whether this item_id counts as new.
  /// </summary>
  public static bool IsNewGetItem(this IItemPropertyMaster property)
  {
    return AppUtility.IsNewItem(property.item_id);
  }
}
