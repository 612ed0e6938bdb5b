/*
 * Lists shortcut destinations, and None is zero, so a default value selects none of the others.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public enum ShotCutKind
{
    None = 0,
    /// <summary>
    /// Members without initializers count up from the previous one, so Salon_Employ is 1 and
    /// Party_Formation is 13, and inserting a member shifts every later value.
    /// </summary>
    Salon_Employ,               // 停留地フォーメーション

    HunterOffice_Reward,        // ハンターオフィス報酬画面

    HunterOffice_Quest,         // ハンターオフィスクエスト

    Garage_Development,         // ガレージ開発リスト

    Garage_Strengthening,       // ガレージ強化

    Labo_Resuscitation,         // 研究所蘇生

    Labo_Repair,                // 研究所修理

    MetalShop_Event_Gacha,      // メタルショップイベントガチャ

    MetalShop_Voice_Gacha,      // メタルショップボイスガチャ

    HunterOffice_Daily_Maddog,  // ハンターオフィスデイリーミッション(マッドドッグ)

    HunterOffice_Daily_Quest,   // ハンターオフィスデイリーミッション(クエスト)

    HunterOffice_Daily_Target,  // ハンターオフィスデイリーミッション(賞金首)

    Party_Formation,            // パーティ編成
}
